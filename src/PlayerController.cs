/*
 * Caches the sibling movement, effects and interaction components in Awake. It forwards particle
 * and sound requests to the effects component, so scripts such as the movement code only need a
 * reference to this one object.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Components
    private PlayerMovement playerMovement;
    private PlayerFX playerFX;
    private PlayerInteract playerInteract;

    private void Awake()
    {
        playerMovement = GetComponent<PlayerMovement>();
        playerFX = GetComponent<PlayerFX>();
        playerInteract = GetComponent<PlayerInteract>();
    }

    #region FX Methods

    public void PlayMovementParticles()
    {
        playerFX.PlayMovementParticles();
    }

    public void StopMovementParticles()
    {
        playerFX.StopMovementParticles();
    }

    public void PlayMovementSound()
    {
        playerFX.PlayMovementSound();
    }

    public void StopMovementSound()
    {
        playerFX.StopMovementSound();
    }

    #endregion
}
