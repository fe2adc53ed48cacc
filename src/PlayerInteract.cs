using UnityEngine;

public class PlayerInteract : MonoBehaviour
{
    /// <summary>
    /// Set on trigger enter to the collider's IInteractable. A collider without one leaves it as it
    /// was.
    /// </summary>
    private IInteractable interactable = null;
    [SerializeField] private LayerMask interactableLayers;
    private bool canInteract;

    private void Update() => CheckCanInteract();

    #region OnCollision Functions
    private void OnTriggerEnter(Collider other)
    {
        // OR-ing in the layer's bit leaves the mask unchanged only if that bit is already set. For
        // example, layer 8 means bit 256 must be in interactableLayers.
        if (interactableLayers == (interactableLayers | (1 << other.gameObject.layer)))
        {
            if (other.TryGetComponent<IInteractable>(out IInteractable found))
            {
                interactable = found;
                canInteract = true;
                StaticInstance<UIManager>.Instance.EnableInteractOverlay(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (interactableLayers == (interactableLayers | (1 << other.gameObject.layer)))
        {
            if (other.TryGetComponent<IInteractable>(out _))
            {
                canInteract = false;
                StaticInstance<UIManager>.Instance.EnableInteractOverlay(false);
            }
        }
    }
    #endregion

    /// <summary> Checks if the player is able to interact and does the interact action. </summary>
    private void CheckCanInteract()
    {
        // canInteract is true only after a successful TryGetComponent, so interactable is not null
        // past this point.
        if (!canInteract)
        {
            return;
        }
        if (StaticInstance<InputManager>.Instance.InteractInputPressed)
        {
            interactable.Interact();
        }
    }
}
