using UnityEngine;

/// <summary>
/// On pickup, gives the player the potion effect and counts it before the base item handling runs.
/// </summary>
public class _Game_Item_4_Imortal : _Game_Item_0_Data
{

    protected override void Item_Effect()
    {
        _Game_Data._Instance.Player._Item_Potion_Get();
        _Game_Data._Instance.Number_Get_Item_Potion++;
        base.Item_Effect();
    }
}
