/*
 * A port the player can interact with. Each frame its logo turns to face a target around the
 * vertical axis only. Interact asks UIManager to open the port menu with this port's group name,
 * logo, activities link and trash amount.
 */
using NaughtyAttributes;
using UnityEngine;

public class Port : MonoBehaviour, IInteractable
{
	[BoxGroup("Interaction")]
	[SerializeField] ParticleSystem confetiParticles;

	[BoxGroup("Logo Orientation")]
	[SerializeField] Transform target;
	[BoxGroup("Logo Orientation")]
	[SerializeField] Transform logo;
	[SerializeField] SpriteRenderer activityLogoSR;
	[SerializeField] Sprite activityLogo;
	[SerializeField] int trashAmount = 10;
	[SerializeField] string groupName;
	[SerializeField] string activitiesUrl;

	private Vector3 tmpPosition;

	void Start()
	{
		activityLogoSR.sprite = activityLogo;
	}
	void Update()
	{
		FaceCamera();
	}
	void FaceCamera()
	{
		tmpPosition = target.position;
		// Copying the logo's own height flattens the direction, so the logo turns only around y
		// and never tilts.
		tmpPosition.y = logo.position.y;
		logo.rotation = Quaternion.LookRotation(tmpPosition - logo.position);
	}
	public void Interact()
	{
		StaticInstance<UIManager>.Instance.EnablePortMenu(groupName, activityLogo, activitiesUrl, trashAmount);
	}
}
