/*
 * Declares an empty singleton component with no fields or behaviour of its own.
 */
using UnityEngine;

public class _Game_Manager_4_Star : _Singleton<_Game_Manager_4_Star>
{
    
}
