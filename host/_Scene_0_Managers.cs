using UnityEngine;
using static _Build;

// The managers that live through every scene, built with the intro scene.
public static class _Scene_0_Managers
{
    public static void Build() { }
}
