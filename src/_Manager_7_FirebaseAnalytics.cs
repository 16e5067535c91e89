/*
 * Declares an empty singleton subclass with no members of its own.
 */
using UnityEngine;

public class _Manager_7_FirebaseAnalytics : _Singleton<_Manager_7_FirebaseAnalytics>
{
}
