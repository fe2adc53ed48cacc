/*
 * Makes a UI image act as a hoverable activity button. Entering plays the hover sound, tints the
 * image, grows it toward maxScale and asks UIManager to show this button's description. Leaving
 * restores the color, shrinks the image back to unit scale and clears the description, and a click
 * plays the click sound. Only one scale coroutine runs at a time, because each new one stops the
 * previous one through the stored handle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	Image activityImage;
	[SerializeField] Color hoverTextColor;
	Color defaultColor;
	float counter; // keep track of time for the animation.
	[SerializeField] float hoverTime = 0.5f;
	[SerializeField] Sprite logoSprite;
	[SerializeField] string description;
	[SerializeField] Vector3 maxScale = new Vector3(1.2f, 1.2f, 1.2f);
	Vector3 defaultScale = Vector3.one;
	Vector3 startingScale;
	Vector3 targetScale;
	Coroutine c_changeScaleCoroutine;
	[SerializeField] AudioClip hoverSound;
	[SerializeField] AudioClip clickSound;
	AudioSource audioSource;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Start()
	{
		activityImage = GetComponent<Image>();
		activityImage.sprite = logoSprite;
		defaultColor = activityImage.color;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		audioSource.Stop();
		audioSource.clip = hoverSound;
		audioSource.Play();
		activityImage.color = hoverTextColor;
		if (c_changeScaleCoroutine != null)
		{
			StopCoroutine(c_changeScaleCoroutine);
		}
		c_changeScaleCoroutine = StartCoroutine(ChangeScaleCoroutine(true));

		StaticInstance<UIManager>.Instance.ChangeActivityDescription(description);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		audioSource.Stop();
		audioSource.clip = clickSound;
		audioSource.Play();
		activityImage.color = hoverTextColor;
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		activityImage.color = defaultColor;
		// Clearing the selected object drops the selection a click left on the EventSystem.
		eventData.selectedObject = null;
		if (c_changeScaleCoroutine != null)
		{
			StopCoroutine(c_changeScaleCoroutine);
		}
		c_changeScaleCoroutine = StartCoroutine(ChangeScaleCoroutine(false));

		StaticInstance<UIManager>.Instance.ChangeActivityDescription("");
	}

	private System.Collections.IEnumerator ChangeScaleCoroutine(bool increase)
	{
		counter = 0;
		// The animation starts from the current scale, so one stopped halfway carries on from
		// there, e.g. shrinking from 1.1 back to 1 without a jump.
		startingScale = activityImage.transform.localScale;
		targetScale = increase ? maxScale : defaultScale;
		while (counter < hoverTime)
		{
			// With hoverTime 0.5, after 0.25 s the factor is 0.5, so growing from 1 toward the
			// default maxScale of 1.2 gives 1.1.
			activityImage.transform.localScale = Vector3.Lerp(startingScale, targetScale, counter / hoverTime);
			counter += Time.deltaTime;
			yield return null;
		}
		// The loop ends before the factor reaches 1, so the exact target scale is set here.
		activityImage.transform.localScale = targetScale;
	}
}
