// Replacement for the Ixberex framework: the plain and the MonoBehaviour singletons.
using UnityEngine;

namespace Ixberex
{
    public abstract class TSingleton<T> where T : TSingleton<T>, new()
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new T();
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit() { }
    }

    // S is the scene's object of type T, or a placeholder root named like T holding it (what the missing scene holds).
    public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<T>();
                    if (s_Instance == null)
                    {
                        s_Instance = Placeholders.SceneObject(typeof(T).Name).AddComponent<T>();
                    }
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit() { }
    }
}
