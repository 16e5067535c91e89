using UnityEngine;

/// <summary>
/// Holds a star amount; LifeTime and Update do nothing in the code shown.
/// </summary>
public class _Game_Star_0_Data : MonoBehaviour
{
    public int Number_of_Star;

    private float LifeTime = 4.5f;

    private void Update()
    {
        
    }
}
