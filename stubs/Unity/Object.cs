// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): only what the game's scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(GameObject obj) => Engine.Destroy(obj);

		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

		/// <summary> A copy of original, whose references to original's own parts point at the copy's. </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, only this GameObject and its own components are copied. Objects whose
			// parent is original are not cloned, and the copy starts active whatever original's
			// state.
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.components.Clear();
			Dictionary<object, object> map = new Dictionary<object, object> { [original] = copy };
			foreach (Component part in original.components)
			{
				Component clone = part.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[part] = clone;
			}
			foreach (Component clone in copy.components)
			{
				for (System.Type type = clone.GetType(); type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(clone);
						if (value != null && map.TryGetValue(value, out object mapped))
						{
							field.SetValue(clone, mapped);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Enable(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public GameObject parent;
		public Transform transform => (Transform)components[0];
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, awoken, kept, destroyed;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			foreach (GameObject member in Engine.objects.Where(o => o.IsIn(this)).ToList())
			{
				if (!value)
				{
					Engine.Disable(member);
				}
				else if (member.activeInHierarchy)
				{
					Engine.Enable(member);
				}
			}
		}

		internal bool IsIn(GameObject root) => this == root || (parent != null && parent.IsIn(root));

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T { gameObject = this };
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public bool TryGetComponent<T>(out T component)
		{
			component = GetComponent<T>();
			return component != null;
		}

		public T GetComponentInChildren<T>() => Engine.objects.Where(o => o.IsIn(this) && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

		public bool CompareTag(string tag) => this.tag == tag;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		/// <summary>
		/// MemberwiseClone leaves the copy sharing any list or array the component holds, where
		/// Unity gives the copy its own serialized collections.
		/// </summary>
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
	}

	public class Transform : Component
	{
		/// <summary>
		/// These are plain world values. Unlike Unity, moving or turning a parent does not carry
		/// the GameObjects under it along.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}

	public class ScriptableObject : Object
	{
	}
}
