using UnityEngine;

/// <summary>
/// On pickup, fires the laser effect from the stored position and rotation and counts the pickup.
/// _Set_Posi_Rota supplies these values; if it has not been called, the origin and identity
/// rotation are used.
/// </summary>
public class _Game_Item_5_Laser : _Game_Item_0_Data
{
    [SerializeField] private _Game_Item_5_Laser_1_Effect Effect;

    private Vector3 Posi = Vector3.zero;

    private Quaternion Rota = Quaternion.identity;

    protected override void Item_Effect()
    {
        Effect._Effect_Start(Posi, Rota);
        _Game_Data._Instance.Number_Get_Item_Laser++;
        base.Item_Effect();
    }

    public void _Set_Posi_Rota(Vector3 posi, Quaternion rota)
    {
        Posi = posi;
        Rota = rota;
    }
}
