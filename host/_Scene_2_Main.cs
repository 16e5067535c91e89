using UnityEngine;
using static _Build;

// The main scene: everything after the intro.
public static class _Scene_2_Main
{
    public static void Build()
    {
    }
}
