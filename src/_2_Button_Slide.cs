/*
 * Declares an empty Unity component with no behaviour of its own.
 */
using UnityEngine;

using Mode_Slot = _Enum_Slot;

public class _2_Button_Slide : MonoBehaviour
{
}
