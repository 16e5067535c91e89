/*
 * Skins a field by showing one child object: every child is deactivated, then the child at the
 * given index is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image_Field : _Image
{
    [SerializeField] GameObject[] Child_Fields;

    public override void _SetImage(int Index)
    {
        if (Type == Type_Skin.No) return;

        for (int i = 0; i < Child_Fields.Length; i++)
        {
            Child_Fields[i].SetActive(false);
        }
        Child_Fields[Index].SetActive(true);
    }
}
