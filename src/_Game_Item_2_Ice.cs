/*
 * On pickup, starts the ice effect at this item's position and counts the pickup before the base
 * item handling runs.
 */
using UnityEngine;
public class _Game_Item_2_Ice : _Game_Item_0_Data
{
    [SerializeField] private _Game_Item_2_Ice_1_Effect Effect;

    protected override void Item_Effect()
    {
        Effect._Effect_Start(transform.position);
        _Game_Data._Instance.Number_Get_Item_Ice++;
        base.Item_Effect();
    }
}
