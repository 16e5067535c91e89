/*
 * An item type that adds nothing to the base item behavior.
 */
using UnityEngine;

public class _Game_Item_1_Bomb : _Game_Item_0_Data
{
}
