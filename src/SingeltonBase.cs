/*
 * Generic singleton for components. Instance returns the cached object; otherwise it searches the
 * scene for a T, and failing that creates a hidden, unsaved GameObject carrying a new T. Awake
 * keeps the object alive across scene loads and destroys any later duplicate, so the first
 * instance wins.
 */
using UnityEngine;

//How to use
//public class YYYY: SingeltonBase<YYYY> 
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject { hideFlags = HideFlags.HideAndDontSave }.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
