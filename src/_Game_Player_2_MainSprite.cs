/*
 * Declares an empty player component with no fields or behavior.
 */
using UnityEngine;

public class _Game_Player_2_MainSprite : MonoBehaviour {
}
