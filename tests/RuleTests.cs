/*
 * Each test plays the game from the HUD with one command script and asserts on the printed looks,
 * where looks[1] is the first look and what followed it.
 */
using Xunit;

/// <summary> The rules that the jobs rest on, where no job test takes that path. </summary>
public class RuleTests
{
	[Fact]
	public void BoatChosenAt20And40And60Pickups()
	{
		// Each wait of 1.6 lets the game react before the next step, and the pickups of 20, 20, 19
		// and 20 mark out the boat thresholds.
		string[] looks = Player.Play(Player.OnHud + "call GameManager AddPickedTrash 20; wait 1.6; call UIManager ShowUpgradeBoatMenu false; wait 1.6; look; call GameManager AddPickedTrash 20; wait 1.6; enter trash1; call GameManager UpgradeBoat; look; call GameManager AddPickedTrash 19; wait 1.6; call GameManager UpgradeBoat; look; call GameManager AddPickedTrash 20; wait 1.6; call GameManager UpgradeBoat; look");
		Assert.Contains("boat: ", looks[1]);
		// Closing the upgrade menu leaves the base boat and gives control back to the Player
		// action map.
		Assert.DoesNotContain("upgradeBoatPanel", looks[1]);
		Assert.Contains("action map: Player", looks[1]);
		Assert.Contains("boat3(Clone): ", looks[2]);
		Assert.Contains("pickedTrashText: \"21\"", looks[2]);
		Assert.Contains("boat4(Clone): ", looks[3]);
		Assert.DoesNotContain("boat3(Clone): ", looks[3]);
		// At 80 there is no other boat, and nothing is paid.
		Assert.Contains("boat4(Clone): ", looks[4]);
		Assert.Contains("pickedTrashText: \"40\"", looks[4]);
	}

	[Fact]
	public void OnlyTheInteractableLayersPrompt()
	{
		string[] looks = Player.Play(Player.OnHud + "call UIManager ShowFirstTrashMenu false; enter trash1; wait 1.6; look");
		Assert.DoesNotContain("interactOverlay", looks[1]);
	}

	[Fact]
	public void FadesAtOnceKeepTheirOwnAlpha()
	{
		// Leaving port1 half a second after entering it overlaps two fades.
		string[] looks = Player.Play(Player.OnHud + "wait 2; enter port1; wait 0.5; exit port1; wait 1.6; look");
		// The controls canvas must still end fully shown after the overlapping fades.
		Assert.Contains("movementControlsCanvas: alpha 1.00", looks[1]);
		Assert.DoesNotContain("interactOverlay", looks[1]);
	}
}
