/*
 * Asset holding the player's movement and rotation tuning values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Player Configuration", menuName = "ScriptableObjects/Configurations/Player Configuration")]
public class PlayerConfiguration : ScriptableObject
{
    /// <summary>
    /// field: SerializeField puts the attribute on the backing field, so the values can be set in
    /// the inspector but are read-only to other code.
    /// </summary>
    [field: SerializeField] public float MovementSpeed { get; private set; }
    [field: SerializeField] public float MovementAcceletarion { get; private set; }
    [field: SerializeField] public float MovementDeaccelration { get; private set; }
    [field: SerializeField] public float RotationSpeed { get; private set; }
}
