using UnityEngine;

namespace _CustomUtilities
{
    /// <summary>
    /// Instance finds the scene's one or makes it. The first one is kept across scene loads and later
    /// copies are destroyed.
    /// </summary>
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null) { instance = this as T; }
            if (instance == this) { DontDestroyOnLoad(gameObject); }
            else { Destroy(gameObject); }
        }
    }
}
