/*
 * Declares an empty player component with no fields or behavior.
 */
using UnityEngine;

public class _Game_Player_Update_2_Shield : MonoBehaviour {
}
