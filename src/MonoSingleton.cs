/// <summary>
/// The same instances as SimpleFrame.MonoSingleton, for scripts outside that namespace.
/// </summary>
public class MonoSingleton<T> : SimpleFrame.MonoSingleton<T> where T : UnityEngine.MonoBehaviour
{
}
