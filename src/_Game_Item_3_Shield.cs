using UnityEngine;

/// <summary>
/// On pickup, gives the player a shield and counts the pickup before the base item handling runs.
/// </summary>
public class _Game_Item_3_Shield : _Game_Item_0_Data
{

    protected override void Item_Effect()
    {
        _Game_Data._Instance.Player._Item_Shield_Get();
        _Game_Data._Instance.Number_Get_Item_Shield++;
        base.Item_Effect();
    }
}
