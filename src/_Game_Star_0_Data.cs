using UnityEngine;

/// <summary>
/// Holds a star amount; a star left lying hides after LifeTime seconds, as the items do.
/// </summary>
public class _Game_Star_0_Data : MonoBehaviour
{
    public int Number_of_Star;

    private float LifeTime = 4.5f;

    private void Update()
    {
        LifeTime -= Time.deltaTime;
        if (LifeTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Collected or expired, no item is left: reset the star for reuse.
        _Singleton<_Game_Manager_3_Item>._Instance._Item_Remain = false;
        transform.localPosition = Vector3.zero;
        LifeTime = 4.5f;
    }
}
