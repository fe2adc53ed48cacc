// Stand-in for Unity's Input System (PlayerInput, InputActionAsset, InputActionMap, InputAction).
// The host holds values on actions and presses them; only the current map's actions give values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
	public class PlayerInput : Behaviour
	{
		public InputActionAsset actions = new InputActionAsset();

		public InputActionMap currentActionMap => actions.maps.FirstOrDefault(m => m.enabled);

		public void SwitchCurrentActionMap(string mapNameOrId)
		{
			foreach (InputActionMap map in actions.maps)
			{
				map.enabled = map.name == mapNameOrId;
			}
		}
	}

	public class InputActionAsset : ScriptableObject
	{
		internal readonly List<InputActionMap> maps = new List<InputActionMap>();

		/// <summary> The action of that name in any map; throws when there is none. </summary>
		public InputAction this[string actionNameOrId] => maps.SelectMany(m => m.actions).FirstOrDefault(a => a.name == actionNameOrId) ?? throw new KeyNotFoundException(actionNameOrId);

		public InputActionMap AddActionMap(string name)
		{
			InputActionMap map = new InputActionMap { name = name };
			maps.Add(map);
			return map;
		}
	}

	public class InputActionMap
	{
		public string name;
		public bool enabled;
		internal readonly List<InputAction> actions = new List<InputAction>();

		public void AddAction(string name) => actions.Add(new InputAction { name = name, map = this });
	}

	public class InputAction
	{
		public string name;
		internal InputActionMap map;
		/// <summary> The value the host holds on it, and the frame the host presses it in. </summary>
		public object value;
		public int pressedFrame = -1;

		public T ReadValue<T>() where T : struct => map.enabled && value is T held ? held : default;

		public bool WasPressedThisFrame() => map.enabled && pressedFrame == Time.frameCount;
	}
}
