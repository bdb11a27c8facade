using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// The last instance to wake becomes Instance; Init runs right after.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
            Init();
        }

        protected virtual void Init()
        {
        }

        protected virtual void Update()
        {
        }
    }
}
