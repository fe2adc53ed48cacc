using UnityEngine;

public class GameManager : PersistentSingleton<GameManager>
{
	public int PickedTrash { get; private set; }

	/// <summary>
	/// Both thresholds must be nonzero, since they are used as modulo divisors below.
	/// </summary>
	[SerializeField] int trashToEcoMessage = 5;
	[SerializeField] int trashToUpgrade = 20;
	int trashCounter;
	int trashCounterForUpgrade;

	public bool firstTrashPicked = false;

	/// <summary>
	/// The prefab of the boats to change
	/// </summary>
	public GameObject boat1Prefab;
	public GameObject boat2Prefab;
	public GameObject boat3Prefab;
	public GameObject boat4Prefab;
	public GameObject confetiParticles;

	private void Start()
	{
		// The game starts on the UI action map. Player controls are switched on elsewhere.
		StaticInstance<InputManager>.Instance.ChangeActionMap(EActionMaps.UI);
		StaticInstance<UIManager>.Instance.FadeOutBlackScreen();
		StaticInstance<UIManager>.Instance.UpdatePickedTrashText(PickedTrash);
	}

	public void AddPickedTrash(int amount)
	{
		PickedTrash += amount;
		StaticInstance<UIManager>.Instance.UpdatePickedTrashText(PickedTrash);

		// Negative amounts, such as the upgrade cost, change the total but leave both counters
		// untouched.
		if (amount >0)
		{
			//Muestra una frase de eco-consejo justo despues de recoger una basura
			trashCounter += amount;
			// The counter resets after each tip, so with 5 a tip shows at 5, 10, 15 pickups.
			if (trashCounter % trashToEcoMessage == 0)
			{
				StaticInstance<UIManager>.Instance.ShowPhrase();
				trashCounter = 0;
			}

			// Mostrar menu para mejorar el barco
			trashCounterForUpgrade += amount;
			// This counter is never reset, so with 20 the menu opens at 20, 40, 60 pickups.
			if (trashCounterForUpgrade % trashToUpgrade == 0)
			{
				StaticInstance<UIManager>.Instance.ShowUpgradeBoatMenu(true);
			}


		}


	}

	public void UpgradeBoat()
	{
		GameObject boat = null;
		// The count is taken down to a multiple of trashToUpgrade, so trash picked while the menu is
		// open still matches. The cases match the default trashToUpgrade of 20. Any other count falls
		// to default and keeps the current boat.
		switch (trashCounterForUpgrade - trashCounterForUpgrade % trashToUpgrade)
		{
			case 20:
				// The new boat takes the old boat's pose. The old one is destroyed, the camera
				// retargets, and movement is enabled on the new boat.
				boat = Instantiate(boat2Prefab, StaticInstance<CameraFollow>.Instance.target.position, StaticInstance<CameraFollow>.Instance.target.rotation);
				Destroy(StaticInstance<CameraFollow>.Instance.target.gameObject);
				StaticInstance<CameraFollow>.Instance.target = boat.transform;
				boat.GetComponent<PlayerMovement>().EnableOrDisableMovement(true);
				Instantiate(confetiParticles, boat.transform.position,Quaternion.identity);
				break;
			case 40:
				boat = Instantiate(boat3Prefab, StaticInstance<CameraFollow>.Instance.target.position, StaticInstance<CameraFollow>.Instance.target.rotation);
				Destroy(StaticInstance<CameraFollow>.Instance.target.gameObject);
				StaticInstance<CameraFollow>.Instance.target = boat.transform;
				boat.GetComponent<PlayerMovement>().EnableOrDisableMovement(true);
				Instantiate(confetiParticles, boat.transform.position, Quaternion.identity);
				break;
			case 60:
				boat = Instantiate(boat4Prefab, StaticInstance<CameraFollow>.Instance.target.position, StaticInstance<CameraFollow>.Instance.target.rotation);
				Destroy(StaticInstance<CameraFollow>.Instance.target.gameObject);
				StaticInstance<CameraFollow>.Instance.target = boat.transform;
				boat.GetComponent<PlayerMovement>().EnableOrDisableMovement(true);
				Instantiate(confetiParticles, boat.transform.position, Quaternion.identity);
				break;
			default:
				break;
		}
		StaticInstance<UIManager>.Instance.ShowUpgradeBoatMenu(false);
		// A new boat deducts the upgrade cost from the shown total, for example 20 to 0.
		// trashCounterForUpgrade stays at 20 because the amount is negative.
		if (boat != null)
		{
			AddPickedTrash(-trashToUpgrade);
		}
	}

	public void QuitGame()
	{
		Application.Quit();
	}


}
