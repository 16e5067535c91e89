/*
 * Applies a skin index to a SpriteRenderer by picking from Prefabs_Sprite. It does nothing for
 * Type No or for an empty array.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Image_SpriteRender : _Image
{
    SpriteRenderer spRender;

    private void Awake()
    {
        spRender = GetComponent<SpriteRenderer>();
    }

    public override void _SetImage(int index)
    {
        if (Type == Type_Skin.No) return;

        if (Prefabs_Sprite.Length == 0) return;

        // Looked up again in case _SetImage runs before Awake.
        if (spRender == null)
        {
            spRender = GetComponent<SpriteRenderer>();
        }

        spRender.sprite = Prefabs_Sprite[index];

    }
}
