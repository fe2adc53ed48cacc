using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary> Plays the start with typed commands, as a player would, in a folder of its own. </summary>
static class Player
{
	public const string InGame = "call MainMenuManager LoadGame; wait 4; ";
	/// <summary> Past the tutorial's pages: the HUD shows and the boat may move. </summary>
	public const string OnHud = InGame + "call UIManager ShowTutorialText; call UIManager ShowTutorialText; call UIManager ShowTutorialText; call UIManager ShowTutorialText; ";

	/// <summary> What the game printed, cut at each look: [1] is the first look and what followed it. </summary>
	public static string[] Play(string commands, string api = null, string folder = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = folder ?? Directory.CreateTempSubdirectory().FullName
		};
		start.Environment["TRAVEL_API_URL"] = api;
		using Process game = Process.Start(start);
		game.StandardInput.Write(string.Join('\n', commands.Split(';').Select(c => c.Trim())) + "\n");
		game.StandardInput.Close();
		Task<string> output = game.StandardOutput.ReadToEndAsync();
		// A game that hangs is stopped, and what it printed until then is checked.
		if (!game.WaitForExit(60000))
		{
			game.Kill();
		}
		return output.Result.Split("> look");
	}

	/// <summary> The numbers of the object's line in a look: position, then heading. </summary>
	public static float[] Numbers(string look, string name)
	{
		string line = look.Split('\n').First(l => l.StartsWith(name + ": "));
		return line.Split(' ', '(', ')', ',', ';').Where(w => float.TryParse(w, CultureInfo.InvariantCulture, out _)).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
	}
}

/// <summary> The travel API stand-in on a free port of this machine, and what it printed. </summary>
public sealed class TravelApi : IDisposable
{
	readonly Process server;
	readonly StringBuilder log = new StringBuilder();
	public readonly string Url;

	public TravelApi()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, "TravelApi.dll")} {port}") { RedirectStandardOutput = true });
		server.StandardOutput.ReadLine();
		new Thread(() =>
		{
			string line;
			while ((line = server.StandardOutput.ReadLine()) != null)
			{
				lock (log)
				{
					log.AppendLine(line);
				}
			}
		}).Start();
		Url = $"http://127.0.0.1:{port}/wp-json/wp-travel/v1/";
	}

	public string Log
	{
		get
		{
			lock (log)
			{
				return log.ToString();
			}
		}
	}

	public void Dispose() => server.Kill();
}
