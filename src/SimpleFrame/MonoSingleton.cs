using UnityEngine;

namespace SimpleFrame
{
    /// <summary>
    /// The one instance of T, made on a new object the first time it is asked for.
    /// </summary>
    public class MonoSingleton<T> where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
