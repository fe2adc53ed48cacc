/*
 * Gives a button with a TextMeshPro child hover and click feedback: a sound on enter and on click,
 * the hover color on the text while the pointer is over it, and the original color back on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;


public class CustomButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	TMP_Text buttonText;
	[SerializeField] Color hoverTextColor;
	Color regularTextColor;

	[SerializeField] AudioClip hoverSound;
	[SerializeField] AudioClip clickSound;
	AudioSource audioSource;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Start()
	{
		buttonText = GetComponentInChildren<TMP_Text>();
		// The starting text color is saved once so that exit can restore it.
		regularTextColor = buttonText.color;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		audioSource.Stop();
		audioSource.clip = hoverSound;
		audioSource.Play();
		buttonText.color = hoverTextColor;
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		audioSource.Stop();
		audioSource.clip = clickSound;
		audioSource.Play();
		buttonText.color = hoverTextColor;
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		buttonText.color = regularTextColor;
		// Clearing the selected object keeps a clicked button from staying selected.
		eventData.selectedObject = null;
	}
}
