/*
 * Drives the game with Player.Play command scripts against the TravelApi fixture, which xUnit
 * creates once and shares between the tests of this class. Each test checks two things: the scene
 * text captured at each look, and the status lines the API logged. Register and Login build
 * command fragments that fill the menu fields and press send. Tests chain them with waits so that
 * replies and timed messages have settled before the next look.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary> The jobs that speak to the travel API, with its stand-in on a free port. </summary>
public class ApiJobTests : IClassFixture<TravelApi>
{
	readonly TravelApi api;

	public ApiJobTests(TravelApi api) => this.api = api;

	/// <summary>
	/// Ends with a 0.1 s wait so the reply is handled before the next command. An empty email gets
	/// a 400 from the server, as Registering checks.
	/// </summary>
	static string Register(string user, string email) => $"call UIManager EnableOrDisableRegisterMenu true; type userNameRegisterField {user}; type passwordRegisterField secret; type emailRegisterField {email}; type nameRegisterField Ana; type lastNameRegisterField Ruiz; call UIManager SendRegisterData; wait 0.1; ";

	static string Login(string user, string password) => $"type userNameField {user}; type passwordField {password}; call UIManager SendLoginData; ";

	/// <summary> Plays, and gives what the API printed meanwhile too. </summary>
	(string[] looks, string requests) Play(string commands, string folder = null)
	{
		// The shared fixture's Log only grows, so taking its length first lets Substring return
		// just this run's requests.
		int before = api.Log.Length;
		string[] looks = Player.Play(commands, api.Url, folder);
		return (looks, api.Log.Substring(before));
	}

	[Fact]
	public void Registering()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		(string[] looks, string requests) = Play(Player.InGame + "call UIManager EnableOrDisableRegisterMenu true; type userNameRegisterField x; call UIManager EnableOrDisableRegisterMenu false; call UIManager EnableOrDisableRegisterMenu true; look; " + Register("ana", "ana@mail.example") + "look; wait 2.1; look; " + Register("ana", "other@mail.example") + "look; wait 2.1; look; " + Register("eva", "") + "look", folder);
		// The tests read looks[n] as the scene after the n-th look. Here looks[1] shows that
		// closing and reopening the register menu cleared the typed x.
		Assert.Contains("registerCanvas: alpha 1.00", looks[1]);
		Assert.Contains("userNameRegisterField: field \"\"", looks[1]);
		// looks[2] follows the first registration, and in looks[3], 2.1 s later, the login canvas
		// has replaced the register one. looks[4] to looks[6] show the 409 for a reused user name,
		// that error clearing, and the 400 for the empty email.
		Assert.Contains("successRegisterMessage: \"Cuenta creada\"", looks[2]);
		Assert.DoesNotContain("registerCanvas", looks[3]);
		Assert.Contains("loginCanvas: alpha 1.00", looks[3]);
		Assert.Contains("errorRegisterMessage: \"Ya existe una cuenta con ese usuario o email.\"", looks[4]);
		Assert.Contains("errorRegisterMessage: \"\"", looks[5]);
		Assert.Contains("errorRegisterMessage: \"Revisa los datos introducidos por favor.\"", looks[6]);
		// The first run of digits in this run's own prefs file is taken as the device id, and each
		// of the three registrations fetched a token with it.
		string id = Regex.Match(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")), @"\d+").Value;
		Assert.Equal(3, Regex.Matches(requests, $"get-token-registrar-user\\?id_dispositivo={id} 200").Count);
		// [^$]* spans any text without a dollar sign, newlines included, so the pattern checks
		// that the three statuses appear in this order.
		Assert.Matches("registrar-usuario 200[^$]*registrar-usuario 409[^$]*registrar-usuario 400", requests);
	}

	[Fact]
	public void LoggingIn()
	{
		(string[] looks, string requests) = Play(Player.InGame + "type userNameField x; call UIManager EnableOrDisableLoginMenu false; look; call UIManager EnableOrDisableLoginMenu true; look; " + Register("luis", "luis@mail.example") + "wait 2.1; " + Login("luis", "wrong") + "wait 0.1; look; wait 2.1; look; " + Login("luis", "secret") + "look; wait 0.1; look; wait 1; look");
		Assert.DoesNotContain("loginCanvas", looks[1]);
		Assert.Contains("userNameField: field \"\"", looks[2]);
		// Dropping two looks renumbers the rest. looks[1] is 0.1 s after the wrong password and
		// looks[2] is 2.1 s later. looks[3] is right after the good login is sent, before its
		// reply, looks[4] is 0.1 s on, and looks[5] comes a second after that.
		looks = looks[2..];
		Assert.Contains("errorTextField: \"Usuario o contraseña incorrectos\"", looks[1]);
		Assert.Contains("userNameField: field \"\"", looks[1]);
		Assert.DoesNotContain("errorTextField", looks[2]);
		Assert.Contains("loadingIcon: image loading", looks[3]);
		Assert.Contains("successTextField: \"Sesión iniciada\"", looks[4]);
		Assert.Contains("passwordField: field \"\"", looks[4]);
		Assert.Contains("activities: Coastal Kayak Route, Snorkel Trip, Lighthouse Walk", looks[4]);
		Assert.DoesNotContain("loadingIcon", looks[4]);
		Assert.Contains("tutorialText: \"¡Bienvenido a bordo!\"", looks[5]);
		Assert.DoesNotContain("loginCanvas", looks[5]);
		Assert.Matches("login 403[^$]*login 200[^$]*actividades 200", requests);
	}

	[Fact]
	public void UnreachableServerShowsTheErrors()
	{
		// Nothing listens on loopback port 1, so both requests fail to connect. Login then shows
		// the same text as for wrong credentials.
		string[] looks = Player.Play(Player.InGame + Register("ana", "ana@mail.example") + "look; wait 2.1; " + Login("ana", "secret") + "wait 0.1; look", "http://127.0.0.1:1/wp-json/wp-travel/v1/");
		Assert.Contains("errorRegisterMessage: \"Unknow error, try again later.\"", looks[1]);
		Assert.Contains("errorTextField: \"Usuario o contraseña incorrectos\"", looks[2]);
	}

	[Fact]
	public void TutorialLeadsToTheHud()
	{
		(string[] looks, _) = Play(Player.InGame + Register("rosa", "rosa@mail.example") + "wait 2.1; " + Login("rosa", "secret") + "wait 1.2; call UIManager ShowTutorialText; look; call UIManager ShowTutorialText; look; hold Move 0 1; wait 1; look; call UIManager ShowTutorialText; wait 1; look; wait 3; look; wait 5.5; look; wait 5; look");
		Assert.Contains("tutorialText: \"Recoge la basura", looks[1]);
		Assert.Contains("tutorialText: \"Visita los puertos", looks[2]);
		// Index 2 of the boat's numbers is its z. While the tutorial is open, holding Move leaves
		// the boat at z 0.
		Assert.Equal(0, Player.Numbers(looks[3], "boat")[2]);
		Assert.DoesNotContain("tutorialWindow", looks[4]);
		Assert.Contains("hudCanvas: alpha 1.00", looks[4]);
		Assert.Contains("pickedTrashText: \"0\"", looks[4]);
		Assert.Contains("action map: Player", looks[4]);
		// The third ShowTutorialText closes the tutorial, and because Move is still held, the boat
		// has passed z 1 a second later.
		Assert.True(Player.Numbers(looks[4], "boat")[2] > 1);
		// The hints come in turn: the main one still fading in here, the movement one 3 s later,
		// the rotation one after 5.5 s more, and none 5 s after that.
		Assert.Contains("mainControlsCanvas: alpha 0.6", looks[4]);
		Assert.Contains("movementControlsCanvas: alpha 1.00", looks[5]);
		Assert.Contains("rotationControlsCanvas: alpha 1.00", looks[6]);
		Assert.DoesNotContain("ControlsCanvas", looks[7]);
	}

	[Fact]
	public void InspectorButtons()
	{
		(string[] looks, string requests) = Play(Player.InGame + "call UIManager EnableOrDisableRegisterMenu true; call UIManager FillRegisterFields; look; call UIManager SendRegisterData; wait 2.2; call UIManager DeletePlayerPrefs; " + Register("tester2", "tester2@mail.example"));
		Assert.Contains("userNameRegisterField: field \"tester\"", looks[1]);
		Assert.Contains("emailRegisterField: field \"tester.demo@mail.example\"", looks[1]);
		Assert.Contains("lastNameRegisterField: field \"prueba pruebez\"", looks[1]);
		// DeletePlayerPrefs between the two registrations makes the second token request carry a
		// different device id.
		string[] ids = Regex.Matches(requests, @"id_dispositivo=(\d+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(2, ids.Length);
		Assert.NotEqual(ids[0], ids[1]);
	}
}
