/*
 * Declares an empty arrow component with no fields or behavior.
 */
using UnityEngine;

public class _Game_Arrow_3_Hit : MonoBehaviour {
}
