// Stand-in for Unity's built-in parts (CanvasGroup, renderers, physics, animation, sound, particles),
// UnityEngine.UI's Image, TextMeshPro's text and input field, and the pointer events. Nothing is
// drawn or heard: the parts keep their state, and sounds and particles end after their length.
using System.Collections.Generic;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Behaviour
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		/// <summary> Moves the transform at each physics step. </summary>
		public Vector3 linearVelocity;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		bool playing;
		float start;

		public bool isPlaying => playing && (loop || Time.time < start + clip.length);

		public void Play()
		{
			playing = clip != null;
			start = Time.time;
		}

		public void Stop() => playing = false;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool loop;
		public bool playOnAwake;
		bool playing;
		float start;

		public bool isPlaying => playing && (loop || Time.time < start + duration);

		public void Play()
		{
			playing = true;
			start = Time.time;
		}

		public void Stop() => playing = false;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace TMPro
{
	public class TMP_Text : UnityEngine.Behaviour
	{
		public string text = "";
		public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1, 1);
	}

	public class TMP_InputField : UnityEngine.Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public GameObject selectedObject;
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
