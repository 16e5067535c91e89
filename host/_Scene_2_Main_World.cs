using UnityEngine;
using static _Build;

public static class _Scene_2_Main_World
{
    public static void BuildManagers(_Main_Refs r, Transform managers) { }
    public static void BuildCameraAndWorld(_Main_Refs r) { }
    public static void Wire(_Main_Refs r) { }
}
