/*
 * Declares an empty Unity component with no behaviour of its own.
 */
using UnityEngine;

public class _MainScene_2_Manager : MonoBehaviour
{
}
