using UnityEngine;
using static _Build;

public static class _Scene_2_Main_Game
{
    public static void BuildField(_Main_Refs r) { }
    public static void BuildCanvas(_Main_Refs r, Transform canvas) { }
    public static void BuildDebug(_Main_Refs r, Transform canvas) { }
    public static void Wire(_Main_Refs r) { }
}
