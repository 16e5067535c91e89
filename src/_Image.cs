/*
 * Base for skinnable images. Type selects which saved index drives the image, and subclasses
 * override _SetImage to apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image : MonoBehaviour
{
    public enum Type_Skin
    {
        No = 0,

        Player,
        Stage,
        Language,
    }

    public Type_Skin Type;

    public Sprite[] Prefabs_Sprite;


    public virtual void _SetImage(int index) { }
}
