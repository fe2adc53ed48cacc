// The start: plays the engine's part for the game. It registers the editor's scenes, loads the main
// menu, runs the stand-in's frame loop, turns typed lines into a player's input, and prints what the
// screen shows. One command a line; the end of input ends the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.scenes["MainMenu"] = Scenes.MainMenu;
		SceneManager.scenes["Game"] = Scenes.Game;
		SceneManager.LoadScene("MainMenu");
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			try
			{
				Run(line.Trim().Split(' ', 3));
			}
			catch (Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
		if (Engine.quit)
		{
			Console.WriteLine("quit");
		}
	}

	static void Run(string[] words)
	{
		string rest = words.Length > 2 ? words[2] : "";
		switch (words[0])
		{
			case "call":
				Call(Find(words[1]), rest.Split(' ', 2));
				break;
			case "type":
				Find(words[1]).GetComponent<TMP_InputField>().text = rest;
				break;
			case "hold":
				string[] axes = rest.Split(' ');
				Action(words[1]).value = new Vector2(float.Parse(axes[0]), float.Parse(axes[1]));
				break;
			case "release":
				Action(words[1]).value = null;
				break;
			case "press":
				Action(words[1]).pressedFrame = Time.frameCount + 1;
				Engine.Frame();
				break;
			case "hover":
				Pointer<IPointerEnterHandler>(words[1], h => h.OnPointerEnter(new PointerEventData()));
				break;
			case "unhover":
				Pointer<IPointerExitHandler>(words[1], h => h.OnPointerExit(new PointerEventData()));
				break;
			case "click":
				Pointer<IPointerClickHandler>(words[1], h => h.OnPointerClick(new PointerEventData()));
				break;
			case "enter":
			case "exit":
				Engine.Touch(Engine.objects.First(o => o.CompareTag("Player")), Find(words[1]), words[0] == "enter");
				break;
			case "wait":
				for (int frames = (int)MathF.Round(float.Parse(words[1]) / Time.fixedDeltaTime); frames > 0 && !Engine.quit; frames--)
				{
					Engine.Frame();
				}
				break;
			case "look":
				Look();
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + words[0] + " (call, type, hold, release, press, hover, unhover, click, enter, exit, wait, look)");
				break;
		}
	}

	static string Label(GameObject gameObject) => gameObject.parent == null ? gameObject.name : Label(gameObject.parent) + "/" + gameObject.name;

	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name || Label(o) == name) ?? throw new ArgumentException("no object " + name);

	static InputAction Action(string name) => Find("InputManager").GetComponent<PlayerInput>().actions[name];

	/// <summary> What a button's On Click does: the public method of that name on the object's parts. </summary>
	static void Call(GameObject target, string[] args)
	{
		string[] values = args.Length > 1 ? args[1].Split(' ') : new string[0];
		foreach (Component part in target.GetComponents<Component>())
		{
			MethodInfo method = part.GetType().GetMethods().FirstOrDefault(m => m.Name == args[0] && m.GetParameters().Length == values.Length);
			if (method != null)
			{
				method.Invoke(part, method.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				return;
			}
		}
		throw new ArgumentException($"no method {args[0]} with {values.Length} arguments on {target.name}");
	}

	static void Pointer<T>(string name, Action<T> send)
	{
		foreach (T handler in Find(name).GetComponents<T>())
		{
			send(handler);
		}
	}

	/// <summary> False under a fully transparent canvas. </summary>
	static bool Visible(GameObject gameObject) => gameObject == null || (gameObject.GetComponent<CanvasGroup>()?.alpha != 0 && Visible(gameObject.parent));

	/// <summary> A line for each active object that shows something, then the current action map. </summary>
	static void Look()
	{
		foreach (GameObject shown in Engine.objects.Where(o => o.activeInHierarchy && Visible(o)))
		{
			List<string> parts = new List<string>();
			Transform transform = shown.transform;
			foreach (Component part in shown.GetComponents<Component>())
			{
				switch (part)
				{
					case CanvasGroup canvas:
						parts.Add($"alpha {canvas.alpha:0.00}");
						break;
					case TMP_Text text when text.color.a > 0:
						parts.Add($"\"{text.text}\" {text.color}");
						break;
					case TMP_InputField field:
						parts.Add($"field \"{field.text}\"");
						break;
					case Image image:
						parts.Add($"image {image.sprite?.name} {image.color}");
						break;
					case SpriteRenderer sprite:
						parts.Add($"sprite {sprite.sprite?.name} heading {transform.eulerAngles.y:0}");
						break;
					case Renderer renderer:
						parts.Add($"{(renderer.enabled ? "shown" : "hidden")} at {transform.position}");
						break;
					case Rigidbody:
					case CameraFollow:
						parts.Add($"at {transform.position} heading {transform.eulerAngles.y:0}");
						break;
					case AudioSource sound when sound.isPlaying:
						parts.Add($"sound {sound.clip.name} volume {sound.volume:0.00}");
						break;
					case ParticleSystem particles when particles.isPlaying:
						parts.Add("particles playing");
						break;
				}
			}
			if (parts.Count > 0 && transform.localScale.x != 1)
			{
				parts.Add($"scale {transform.localScale.x:0.00}");
			}
			if (parts.Count > 0)
			{
				Console.WriteLine(Label(shown) + ": " + string.Join("; ", parts));
			}
		}
		if (PersistentData.activities.Count > 0)
		{
			Console.WriteLine("activities: " + string.Join(", ", PersistentData.activities.Values.Select(a => a.name)));
		}
		PlayerInput input = Engine.objects.Select(o => o.GetComponent<PlayerInput>()).FirstOrDefault(p => p != null);
		Console.WriteLine("action map: " + (input?.currentActionMap?.name ?? "none"));
	}
}
