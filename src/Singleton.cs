/// <summary>
/// Like StaticInstance, but a second instance destroys its own object and the first one stays.
/// </summary>
public abstract class Singleton<T> : StaticInstance<T> where T : UnityEngine.MonoBehaviour
{
	protected override void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
	}
}
