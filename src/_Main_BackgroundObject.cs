/*
 * Declares an empty base class that the bird and fish background scripts derive from.
 */
using UnityEngine;

public class _Main_BackgroundObject : MonoBehaviour {

}
