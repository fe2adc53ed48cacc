using UnityEngine;

/// <summary>
/// Gives every script of type T a static Instance, set in Awake. A later instance replaces it.
/// </summary>
public abstract class StaticInstance<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	protected virtual void Awake() => Instance = this as T;
}
