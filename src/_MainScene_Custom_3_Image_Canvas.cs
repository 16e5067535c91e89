/*
 * After the base class loads the image for an index, resets its position, scale and rotation and
 * sizes it to its native pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MainScene_Custom_3_Image_Canvas : _Image_Canvas
{
    public override void _SetImage(int index)
    {
        base._SetImage(index);

        image.transform.localPosition = Vector3.zero;
        image.transform.localScale = Vector3.one;
        image.transform.localRotation = Quaternion.identity;

        image.SetNativeSize();
    }
}
