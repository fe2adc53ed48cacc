/*
 * Plays the game with Player.Play command scripts that pass no travel API URL, and checks the
 * scene text captured at each look. The runs cover the intro, the menus, sailing, trash pickup,
 * the boat upgrade, ports, pause and the activities menu. Most scripts begin with the shared
 * Player.InGame or Player.OnHud prefix. Their waits are timed so that each look falls just before
 * or just after a fade.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary> One test for each job of the game that needs no travel API. </summary>
public class JobTests
{
	[Fact]
	public void Intro()
	{
		// Looks come at 0, 1, 2.1, 6 and 7.1 s. The black screen is opaque, then half faded, then
		// gone with the logos shown, then back at about half, then gone along with the logos as
		// the menu music starts.
		string[] looks = Player.Play("look; wait 1; look; wait 1.1; look; wait 3.9; look; wait 1.1; look");
		Assert.Contains("blackScreen: alpha 1.00", looks[1]);
		Assert.Contains("blackScreen: alpha 0.50", looks[2]);
		Assert.DoesNotContain("blackScreen", looks[3]);
		Assert.Contains("logosCanvas: alpha 1.00", looks[3]);
		Assert.InRange(Player.Numbers(looks[4], "blackScreen")[0], 0.4f, 0.6f);
		Assert.DoesNotContain("blackScreen", looks[5]);
		Assert.DoesNotContain("logosCanvas", looks[5]);
		Assert.Contains("MainMenuManager: sound menuMusic", looks[5]);
	}

	[Fact]
	public void PlayLoadsTheGame()
	{
		// After 1 s the black screen is half covering. At 2.1 s the login canvas is up behind a
		// screen that is fading out, and at 3.7 s the screen and the main menu object are both
		// gone.
		string[] looks = Player.Play("call MainMenuManager LoadGame; wait 1; look; wait 1.1; look; wait 1.6; look");
		Assert.Contains("blackScreen: alpha 0.50", looks[1]);
		Assert.Contains("loginCanvas: alpha 1.00", looks[2]);
		Assert.Contains("blackScreen: alpha 0.9", looks[2]);
		Assert.Contains("action map: UI", looks[2]);
		Assert.DoesNotContain("blackScreen", looks[3]);
		Assert.DoesNotContain("MainMenuManager", looks[3]);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		// looks[0] holds everything printed before the first look, so quit is the last thing each
		// QuitGame printed.
		Assert.EndsWith("quit\n", Player.Play("call MainMenuManager QuitGame; look")[0]);
		Assert.EndsWith("quit\n", Player.Play(Player.InGame + "call GameManager QuitGame; look")[0]);
	}

	[Fact]
	public void MenuButtonFeedback()
	{
		// The 7.1 s wait lets the intro end, as Intro shows, before the play button is hovered.
		string[] looks = Player.Play("wait 7.1; hover playButton; look; click playButton; look; unhover playButton; look");
		Assert.Contains("playButton: sound hover", looks[1]);
		Assert.Contains("playButtonText: \"Jugar\" RGBA(1.00, 0.80, 0.00, 1.00)", looks[1]);
		Assert.Contains("playButton: sound click", looks[2]);
		Assert.Contains("playButtonText: \"Jugar\" RGBA(1.00, 1.00, 1.00, 1.00)", looks[3]);
	}

	[Fact]
	public void Sailing()
	{
		string[] looks = Player.Play(Player.OnHud + "hold Move 0 1; wait 1; look; hold Move 1 0; wait 1; look; release Move; wait 0.3; look; wait 3; look");
		float[] ahead = Player.Numbers(looks[1], "boat");
		// Index 2 is z and index 3 is heading, so a second of forward input moves the boat
		// straight along z without turning.
		Assert.True(ahead[2] > 5 && ahead[0] == 0 && ahead[3] == 0);
		Assert.Contains("boat: at (0.00, 0.00, 8.01) heading 0; sound engine volume 1.00", looks[1]);
		// Turning for a second brings the heading to 80 to 90, while the camera's heading lags
		// somewhere between.
		Assert.InRange(Player.Numbers(looks[2], "boat")[3], 80, 90);
		Assert.InRange(Player.Numbers(looks[2], "camera")[3], 5, 80);
		// One fade over 0.5 s lowers the engine to about half in 0.3 s.
		Assert.Contains("sound engine volume 0.4", looks[3]);
		float[] stopped = Player.Numbers(looks[4], "boat");
		Assert.True(stopped[2] > Player.Numbers(looks[3], "boat")[2]);
		Assert.DoesNotContain("sound engine", looks[4]);
		// After release the boat keeps drifting forward and its engine sound ends. The camera has
		// caught up to the boat's z, compared to one decimal place.
		Assert.Equal(stopped[2], Player.Numbers(looks[4], "camera")[2], 1);
	}

	[Fact]
	public void PickingUpTrash()
	{
		// The first trash switches input to UI until the first-trash panel is closed. The other
		// four then bring the count to 5, and after 10 s trash1's model is shown again.
		string[] looks = Player.Play(Player.OnHud + "enter trash1; look; wait 1.6; look; call UIManager ShowFirstTrashMenu false; wait 1.6; look; enter trash2; enter trash3; enter trash4; enter trash5; wait 0.1; look; wait 10; look; wait 0.5; look");
		Assert.Contains("pickedTrashText: \"1\"", looks[1]);
		Assert.Contains("trash1/model: hidden", looks[1]);
		Assert.Contains("action map: UI", looks[1]);
		Assert.Contains("firstTrashPanel: alpha 1.00", looks[2]);
		Assert.Contains("action map: Player", looks[3]);
		Assert.Contains("pickedTrashText: \"5\"", looks[4]);
		Assert.Contains("scale 1.30", looks[4]);
		Assert.Contains("ecoPhraseCanvas: alpha", looks[4]);
		Assert.DoesNotContain("firstTrashPanel", looks[4]);
		Assert.Contains("trash1/model: shown", looks[5]);
		// Half a second apart, the reshown model's second number differs, so it keeps moving after
		// reappearing.
		Assert.NotEqual(Player.Numbers(looks[5], "trash1/model")[1], Player.Numbers(looks[6], "trash1/model")[1]);
	}

	[Fact]
	public void UpgradingTheBoat()
	{
		// Each round waits 10.1 s so the five trash models are back before the next round. Four
		// rounds reach 20.
		string round = "enter trash1; enter trash2; enter trash3; enter trash4; enter trash5; wait 10.1; ";
		string[] looks = Player.Play(Player.OnHud + "hold Move 0 1; wait 1; release Move; wait 3; call UIManager ShowFirstTrashMenu false; " + round + round + round + round + "wait 1.6; look; call GameManager UpgradeBoat; look; wait 1.6; hold Move 0 1; wait 1; look");
		Assert.Contains("pickedTrashText: \"20\"", looks[1]);
		Assert.Contains("upgradeBoatPanel: alpha 1.00", looks[1]);
		float[] old = Player.Numbers(looks[1], "boat");
		// The boat was moved off the origin first, so equal numbers show the upgraded copy took
		// the old boat's place. The old boat is gone.
		Assert.Equal(old, Player.Numbers(looks[2], "boat2(Clone)"));
		Assert.DoesNotContain("boat: ", looks[2]);
		Assert.Contains("confetti(Clone): particles playing", looks[2]);
		Assert.DoesNotContain("upgradeBoatPanel", looks[3]);
		Assert.Contains("action map: Player", looks[3]);
		// Both the new boat and the camera end more than 5 units ahead, so movement and camera
		// tracking have moved to the copy.
		Assert.True(Player.Numbers(looks[3], "boat2(Clone)")[2] > old[2] + 5);
		Assert.True(Player.Numbers(looks[3], "camera")[2] > old[2] + 5);
	}

	[Fact]
	public void VisitingAPort()
	{
		// Entering the port shows the interact hint and turns the logo. Interact opens the port
		// menu under the UI map, and the menu is still up and input still UI right after
		// DisablePortMenu. Only 1.6 s later are both back.
		string[] looks = Player.Play(Player.OnHud + "enter port1; wait 1.6; look; press Interact; wait 1.6; look; call UIManager OpenActivitiesURL; call UIManager DisablePortMenu; look; wait 1.6; look; exit port1; wait 1.6; hold Move 1 1; wait 1; look");
		Assert.Contains("interactOverlay: alpha 1.00", looks[1]);
		Assert.Contains("port1/logo: sprite port1Logo heading 146", looks[1]);
		Assert.Contains("activityTitle: \"Kayak Costa Azul\"", looks[2]);
		Assert.Contains("trashAmount: \"10\"", looks[2]);
		Assert.Contains("activityLogo: image port1Logo", looks[2]);
		Assert.Contains("action map: UI", looks[2]);
		Assert.Contains("open URL https://www.travel-activities.example/actividades/kayak/", looks[2]);
		Assert.Contains("interactOverlay: alpha 1.00", looks[3]);
		Assert.Contains("action map: UI", looks[3]);
		Assert.DoesNotContain("portMenuCanvasGroup", looks[4]);
		Assert.Contains("action map: Player", looks[4]);
		Assert.DoesNotContain("interactOverlay", looks[5]);
		// Picks the port1/logo line itself, so that another line's heading 146 cannot affect the
		// check.
		Assert.DoesNotContain("heading 146", looks[5].Split('\n').First(l => l.StartsWith("port1/logo")));
	}

	[Fact]
	public void Pause()
	{
		string[] looks = Player.Play(Player.OnHud + "press Pause; look; call UIManager EnablePauseMenu false; look");
		Assert.Contains("pauseMenuCanvas: alpha 1.00", looks[1]);
		Assert.Contains("action map: UI", looks[1]);
		Assert.DoesNotContain("pauseMenuCanvas", looks[2]);
		Assert.Contains("action map: Player", looks[2]);
	}

	[Fact]
	public void ActivitiesMenu()
	{
		// Hovering tints the button, plays a sound and shows its description, and after 0.6 s the
		// button has grown to 1.2. Clicking another button clears the description.
		string[] looks = Player.Play(Player.InGame + "call UIManager EnableActivitiesMenu true; hover activityButton1; look; wait 0.6; look; unhover activityButton1; click activityButton2; look; wait 0.6; look; call UIManager EnableActivitiesMenu false; look");
		Assert.Contains("activityButton1: image activityButton1Logo RGBA(1.00, 0.80, 0.00, 1.00); sound hover", looks[1]);
		Assert.Contains("activityDescription: \"Ruta en kayak por las calas.\"", looks[1]);
		Assert.Contains("activityButton1: image activityButton1Logo RGBA(1.00, 0.80, 0.00, 1.00); scale 1.20", looks[2]);
		Assert.Contains("activityButton2: image activityButton2Logo RGBA(1.00, 0.80, 0.00, 1.00); sound click", looks[3]);
		Assert.Contains("activityDescription: \"\"", looks[3]);
		// The line ends right after the colour, so button1 has no scale left once it is unhovered.
		Assert.Contains("activityButton1: image activityButton1Logo RGBA(1.00, 1.00, 1.00, 1.00)\n", looks[4]);
		// Matches activityButton, activityDescription and activities alike, so nothing of the menu
		// remains.
		Assert.DoesNotContain("activit", looks[5]);
	}
}
