/*
 * Declares an empty Unity component with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _MainScene_4_Shop : MonoBehaviour
{
}
