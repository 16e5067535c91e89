/*
 * Draws a non-negative integer as a row of digit images created from Prefab_NumberBoard under this
 * object. The row is rebuilt on Awake and whenever _SetValue receives a different value. Digits
 * are spaced at 1.2 times a digit's width. They are left-aligned for _1_Left and right-aligned
 * otherwise; when they don't fit the board, they shrink to fit and are laid out from the left.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Value : MonoBehaviour
{
    public GameObject Prefab_NumberBoard;
    public Sprite[] Prefabs_Sprite_Number;

    public enum Array {_1_Left, _2_Right, _3_Center }

    public enum NumberColor { _0_White, _1_Black }

    public Array Type;
    public NumberColor numberColor;

    public int Value;

    void Awake()
    {
        SetImage();
    }

    public void _SetValue(int value)
    {
        if (Value == value)
        {
            return;
        }
        Value = value;
        SetImage();
    }

    void SetImage()
    {
        // Detaching before Destroy removes the child from childCount at once, since Destroy only
        // takes effect at the end of the frame; without it, this loop would not end.
        while(transform.childCount != 0)
        {
            GameObject current = transform.GetChild(0).gameObject;
            current.transform.SetParent(null);
            Destroy(current);
        }

        int Value_tmp = Value;
        if (Value_tmp == 0)
        {
            CreateNumber(0);
        }
        else
        {
            // Digits are created least significant first, so 305 makes the children 5, 0 and 3;
            // the layout below places child 0 rightmost.
            while (Value_tmp != 0)
            {
                CreateNumber(Value_tmp % 10);
                Value_tmp = Value_tmp / 10;
            }
        }

        float image_Width = transform.GetChild(0).GetComponent<RectTransform>().rect.width;
        image_Width = image_Width * 1.2f;

        int childCount = transform.childCount;


        float boardWidth = gameObject.GetComponent<RectTransform>().rect.width;
        float Scale = 1;
        bool _isControlWidth = false;

        // Example: a board 100 wide with digits 20 wide (24 once spaced) needs 120 for 5 digits,
        // so Scale is about 0.83 and the spacing becomes 20.
        if (boardWidth < image_Width * childCount)
        {
            Scale = boardWidth / (image_Width * childCount);
            image_Width = image_Width * Scale;
            _isControlWidth = true;
        }
        

        for (int i = 0; i < childCount; i++)
        {
            GameObject current = transform.GetChild(i).gameObject;
            if (Type == Array._1_Left || _isControlWidth == true)
            {
                // Child i sits (count-1-i)+0.5 spacings from the left, so the most significant
                // digit comes first.
                current.transform.localPosition = (0.5f + (childCount - 1 - i)) * image_Width * Vector3.right;
            }
            else
            {
                // Both _2_Right and _3_Center take this branch, which puts the units digit half a
                // spacing in from the board's right edge.
                current.transform.localPosition = Vector3.right * (boardWidth - image_Width / 2) - i * image_Width * Vector3.right;
            }

            current.transform.localScale = current.transform.localScale * Scale;
        }
    }

    void CreateNumber(int index)
    {
        GameObject current = Instantiate(Prefab_NumberBoard);
        current.transform.SetParent(transform);
        current.transform.localPosition = Vector3.zero;
        current.transform.localScale = Vector3.one;
        Image current_Image = current.GetComponent<Image>();
        current_Image.sprite = Prefabs_Sprite_Number[index];
        current_Image.SetNativeSize();


        if(numberColor == NumberColor._1_Black)
        {
            current_Image.color = Color.black;
        }
    }
}
