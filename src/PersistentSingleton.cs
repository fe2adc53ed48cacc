/// <summary>
/// A Singleton that is kept across scene loads.
/// </summary>
public abstract class PersistentSingleton<T> : Singleton<T> where T : UnityEngine.MonoBehaviour
{
	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
