using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 继承自MonoBehavior的单例基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Singleton<T> : MonoBehaviour where T : Component
    {
    private static T _Instance;

    /// <summary>
    /// Lazily finds an existing T in the scene, or creates a new GameObject with T added.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(T)) as T;
                if (_Instance == null)
                {
                    _Instance = new GameObject().AddComponent(typeof(T)) as T;
                }
            }
            return _Instance;
        }
    }
    /// <summary>
    /// The first instance survives scene loads, also when Instance found it before this Awake; any
    /// later copy destroys its whole GameObject.
    /// </summary>
    public virtual void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (_Instance == null)
        {
            _Instance = this as T;
        }
        else if (_Instance != this)
        {
            Destroy(this.gameObject);
        }
    }

}
}
