using UnityEngine;

/// <summary>
/// The first instance is kept alive across scenes unless Enable_Destroy is set.
/// </summary>
public class _Singleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    public bool Enable_Destroy;

    public static T _Instance;

    protected virtual void Awake()
    {
        if (_Instance != null)
        {
            // The duplicate is destroyed and the first instance stays in _Instance.
            Destroy(gameObject);
            return;
        }
        _Instance = this as T;

        if (!Enable_Destroy)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
