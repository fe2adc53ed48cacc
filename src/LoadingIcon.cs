using UnityEngine;

public class LoadingIcon : MonoBehaviour
{
	private void Start()
	{
		// Awake runs before Start, so the icon is already subscribed when it hides itself here.
		// APIManager.OnRequest shows it again.
		gameObject.SetActive(false);
	}

	private void Awake()
	{
		APIManager.OnRequest += EnableOrDisableIcon;
	}

	private void OnDestroy()
	{
		APIManager.OnRequest -= EnableOrDisableIcon;
	}

	public void EnableOrDisableIcon(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
