/*
 * Declares an empty component with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _Init_2_Fade : MonoBehaviour
{
}
