/*
 * Drives a horizontal carousel of five recycled buttons over a wrapped list of player skins or
 * stage backgrounds. SetIndex_Selected lays the buttons out around the chosen index; each Update
 * then either follows a drag on a pressed button or slides the row so the button nearest the
 * centre, or the one picked by a tap or arrow, settles at x = 0. Buttons leaving one end move to
 * the other with the next or previous index, and shrink and hide with distance from the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class _MainScene_Skin_1_SelectSkin : MonoBehaviour
{
    private float Width;
    private float Height;

    [SerializeField]
    private Type type;
    private enum Type
    {
        Player, 
        Background,
    }

    [SerializeField]
    private RectTransform Rect;

    public _Value Value_Display_Select;
    public _Value Value_Display_Total;

    /// <summary>
    /// Button the row slides to the centre; when null it is chosen afresh as the one closest to the
    /// centre, and taps and arrows replace it.
    /// </summary>
    private _MainScene_Skin_2_DragButton Nearest;

    private float DragValue;
    private bool isPress = false;
    /// <summary>
    /// True while the row is dragged or sliding; taps and arrows are ignored meanwhile.
    /// </summary>
    private bool isSlotMoving;


    /// <summary>
    /// -1 until SetIndex_Selected runs; Update does nothing before that.
    /// </summary>
    [HideInInspector]
    public int index_Selected = -1;
    [HideInInspector]
    public int indexRange = -1;

    public List<_MainScene_Skin_2_DragButton> listButton = new List<_MainScene_Skin_2_DragButton>();
    
    /// <summary>
    /// Spacing is a 2.8th of the rect width, and the first five buttons go at -2 to +2 spacings
    /// with indexes wrapped around Index; at least five buttons are required. Example with 6 skins
    /// and Index 0: the buttons show 4, 5, 0, 1, 2.
    /// </summary>
    public void SetIndex_Selected(int Index)
    {
        Nearest = null;

        Width = Rect.rect.width / 2.8f;
        Height = Rect.rect.height;

        if (type == Type.Player)
        {
            indexRange = _Singleton<_Manager_1_Skin>._Instance.Skin_Player.Length;
        }
        else
        {
            indexRange = _Singleton<_Manager_1_Skin>._Instance.Skin_Stage.Length;
        }
        Value_Display_Total._SetValue(indexRange);

        index_Selected = Index;
        for (int i = 0; i < 5; i++)
        {
            listButton[i].transform.localPosition = new Vector3((i - 2) * Width, 0, 0);
            int _Index = index_Selected - 2 + i;
            if (_Index < 0)
            {
                _Index += indexRange;
            }
            else if (_Index >= indexRange)
            {
                _Index -= indexRange;
            }

            listButton[i]._InitSetting(_Index);
        }
    }

    public void Update()
    {
        if (index_Selected == -1)
        {
            return;
        }
        GetDrag();

        if (!isPress)
        {
            Slot_Array();
        }
        else
        {
            Nearest = null;
            isSlotMoving = true;
            Slot_Drag(DragValue);
        }
        CheckButtonPosi();

        // The shown number is index + 1, shifted back two for player skins and wrapped once: with
        // 10 player skins, index 1 gives 0 and shows 10, and index 0 shows 9.
        int value = index_Selected + 1;
        if (type == Type.Player)
        {
            value -= 2;
        }
        if (value <= 0)
        {
            value += indexRange;
        }

        Value_Display_Select._SetValue(value);
    }

    /// <summary>
    /// isPress ends true only if some button is pressed, and DragValue then comes from the first
    /// such button.
    /// </summary>
    private void GetDrag()
    {
        for (int i = 0; i < listButton.Count; i++)
        {
            isPress = false;
            if (listButton[i].isPress)
            {
                isPress = true;
                DragValue = listButton[i].GetDrag();
                return;
            }
        }
    }

    private void Slot_Array()
    {
        if (Nearest == null)
        {
            if (listButton.Count == 0)
            {
                return;
            }

            // Picks the button whose local position is closest to the origin and takes its index
            // as the selection.
            Nearest = listButton[0];
            float Length = Nearest.transform.localPosition.magnitude;
            for (int i = 1; i < listButton.Count; i++)
            {
                float CompareLength = listButton[i].transform.localPosition.magnitude;
                if (CompareLength < Length)
                {
                    Nearest = listButton[i];
                    Length = CompareLength;
                }
            }
            index_Selected = Nearest._Get_Index();
        }

        float positionX = Nearest.transform.localPosition.x;
        if (positionX == 0)
        {
            isSlotMoving = false;
            return;
        }
        Vector3 step = Vector3.zero;
        // Moves at Width per second and takes the exact remaining distance on the last frame, so
        // the row stops at x = 0; with Width 100 and deltaTime 0.02 each step is 2, so 1.5 left is
        // covered in one step.
        if (Mathf.Abs(positionX) <= Width * Time.deltaTime)
        {
            step = Vector3.right * -positionX;
        }
        else
        {
            isSlotMoving = true;
            if (positionX < 0)
            {
                step = Vector3.right * (Width * Time.deltaTime);
            }
            else
            {
                step = Vector3.right * (-Width * Time.deltaTime);
            }
        }

        for (int i = 0; i < listButton.Count; i++)
        {
            listButton[i].transform.localPosition += step;
        }
    }

    private void Slot_Drag(float DragValue)
    {
        if (DragValue == 0)
        {
            return;
        }

        // The drag is divided by Rect's world x scale before being added to every button's local
        // position.
        DragValue /= Rect.lossyScale.x;
        for (int i = 0; i < listButton.Count; i++)
        {
            listButton[i].transform.localPosition += new Vector3(DragValue, 0, 0);
        }
    }

    /// <summary>
    /// Recycles buttons past 2.1 spacings, relying on listButton being in cyclic left-to-right
    /// order: a button leaving the left end is placed one spacing right of its list predecessor
    /// with the index after it, and the reverse on the right. Scale falls by 0.3 per spacing, 1 at
    /// the centre and 0.7 at one spacing; at 1.8 spacings or more the button is hidden.
    /// </summary>
    private void CheckButtonPosi()
    {
        for (int i = 0; i < 5; i++)
        {
            if (listButton[i].transform.localPosition.x < -2.1f * Width)
            {
                int _Index = i - 1;
                if (_Index < 0)
                {
                    _Index += 5;
                }
                listButton[i].transform.localPosition =
                    listButton[_Index].transform.localPosition + new Vector3(Width, 0, 0);

                int skinIndex = listButton[_Index]._Get_Index() + 1;
                if (skinIndex >= indexRange)
                {
                    skinIndex -= indexRange;
                }
                listButton[i]._InitSetting(skinIndex);
            }
            else if (listButton[i].transform.localPosition.x > 2.1f * Width)
            {
                int _Index = i + 1;
                if (_Index >= 5)
                {
                    _Index -= 5;
                }
                listButton[i].transform.localPosition =
                    listButton[_Index].transform.localPosition - new Vector3(Width, 0, 0);

                int skinIndex = listButton[_Index]._Get_Index() - 1;
                if (skinIndex < 0)
                {
                    skinIndex += indexRange;
                }
                listButton[i]._InitSetting(skinIndex);
            }

            float positionX = listButton[i].transform.localPosition.x;
            if (Mathf.Abs(positionX) >= 1.8f * Width)
            {
                listButton[i].gameObject.SetActive(false);
            }
            else
            {
                listButton[i].gameObject.SetActive(true);
            }

            float Scale = 1 - 0.3f * Mathf.Abs(positionX / Width);
            listButton[i].transform.localScale = new Vector3(Scale, Scale, 1);
        }
    }

    public int GetIndex_Selected()
    {
        if (Nearest == null)
        {
            return -1;
        }

        return index_Selected;
    }

    /// <summary>
    /// Returns -1 while the row is moving or nothing is centred yet. A tapped button becomes
    /// Nearest, so Slot_Array slides it to the centre; with several taps the last in the list wins.
    /// </summary>
    public int GetIndex_Touch()
    {
        if (GetIndex_Selected() == -1)
        {
            return -1;
        }

        if (isSlotMoving)
        {
            return -1;
        }

        int index = -1;
        for (int i = 0; i < listButton.Count; i++)
        {
            if (listButton[i]._CheckTouch())
            {
                index = listButton[i]._Get_Index();
                Nearest = listButton[i];
                index_Selected = index;
            }
        }
        return index;
    }

    /// <summary>
    /// Targets the next button in list order, the one right of Nearest, which Slot_Array then
    /// slides in; ignored while the row moves.
    /// </summary>
    public void SlotNext()
    {
        if (Nearest == null)
        {
            return;
        }
        if (isSlotMoving)
        {
            return;
        }

        for (int i = 0; i < listButton.Count; i++)
        {
            if (Nearest == listButton[i])
            {
                Nearest = listButton[(i + 1) % listButton.Count];
                index_Selected = Nearest._Get_Index();
                return;
            }
        }
    }

    public void SlotPrev()
    {
        if (Nearest == null)
        {
            return;
        }
        if (isSlotMoving)
        {
            return;
        }

        for (int i = 0; i < listButton.Count; i++)
        {
            if (Nearest == listButton[i])
            {
                Nearest = listButton[(i - 1 + listButton.Count) % listButton.Count];
                index_Selected = Nearest._Get_Index();
                return;
            }
        }
    }
}
