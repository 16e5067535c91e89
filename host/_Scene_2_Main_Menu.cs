using UnityEngine;
using static _Build;

public static class _Scene_2_Main_Menu
{
    public static void Build(_Main_Refs r, Transform canvas) { }
    public static void Wire(_Main_Refs r) { }
}
