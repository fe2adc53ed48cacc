/*
 * Moves and turns the player's Rigidbody from the InputManager's movement vector on each physics
 * step, but only after UIManager raises OnHUDShown with true. The input's y axis drives speed
 * forward or backward along the current facing, the x axis yaws the player, and every frame the
 * animator receives the forward component.
 */
using NaughtyAttributes;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // Components
    [SerializeField] private PlayerConfiguration config;
    private PlayerController playerController;
    private Rigidbody rigidBody;
    private Vector3 targetVelocity;
    /// <summary>
    /// False until OnHUDShown(true) arrives, so FixedUpdate does nothing before the HUD is shown.
    /// </summary>
    private bool movementEnabled;
    private Animator animator;

    private void Start() => Initialize();
    private void FixedUpdate()
    {
        if (!movementEnabled)
        {
            return;
        }
        Movement();
        Rotation();
    }

    private void LateUpdate() => FeedAnimator();

    #region Subscription
    private void OnEnable()
    {
        UIManager.OnHUDShown += EnableOrDisableMovement;
    }
    private void OnDisable()
    {
        UIManager.OnHUDShown -= EnableOrDisableMovement;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Runs in Start, so the sibling components fetched here have already run their Awake.
    /// </summary>
    private void Initialize()
    {
        rigidBody = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        playerController = GetComponent<PlayerController>();
    }

    private void Movement()
    {
        if (StaticInstance<InputManager>.Instance.MovementInput.magnitude > 0)
        {
            playerController.PlayMovementSound();
            targetVelocity = new Vector3(0, 0, StaticInstance<InputManager>.Instance.MovementInput.y) * config.MovementSpeed;
            targetVelocity = transform.rotation * targetVelocity;
            // Lerp closes a fixed fraction of the gap each step. For example, an acceleration of 5
            // with a 0.02 s step moves the velocity 10% of the way to the target.
            rigidBody.linearVelocity = Vector3.Lerp(rigidBody.linearVelocity, targetVelocity, config.MovementAcceletarion * Time.fixedDeltaTime);
        }
        else
        {
            playerController.StopMovementSound();
            rigidBody.linearVelocity = Vector3.Lerp(rigidBody.linearVelocity, Vector3.zero, config.MovementDeaccelration * Time.fixedDeltaTime);
        }
    }

    private void Rotation()
    {
        float input = StaticInstance<InputManager>.Instance.MovementInput.x;
        // Rotate defaults to local space, so full input turns RotationSpeed degrees per second
        // about the player's own up axis.
        transform.Rotate(Vector3.up * input * config.RotationSpeed * Time.fixedDeltaTime);
    }
    #endregion
    /// <summary> Called by the OnHUDShown Event to check if you're able to move or not. </summary>
    public void EnableOrDisableMovement(bool enable) => movementEnabled = enable;

    private void FeedAnimator()
    {
        if (animator != null)
        {
            // Because the input is normalized, diagonal input (1, 1) sends about 0.71 and pure
            // turning (1, 0) sends 0.
            animator.SetFloat("Velocity", StaticInstance<InputManager>.Instance.MovementInput.normalized.y);
        }
    }
}
