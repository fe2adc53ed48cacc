/*
 * Reads the Move, Interact and Pause actions from a PlayerInput once per frame, exposes them as
 * read-only properties for other scripts, and switches the active action map between Player and
 * UI.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : Singleton<InputManager>
{
    #region Input Variables

    public Vector2 MovementInput { get; private set; }
    public bool InteractInputPressed { get; private set; }
	public bool PauseInputPressed { get; private set; }

	#endregion

	#region Other variables

	[SerializeField] PlayerInput playerInput;
    InputAction movementInputAction;
    InputAction interactInputAction;
    InputAction pauseInputAction;

	#endregion

	#region Built in methods

	protected override void Awake()
    {
        // base.Awake runs before the actions are looked up, so they exist before any Update reads
        // them.
        base.Awake();
		InitializeInputActions();
    }
    void Update()
    {
        ReadInputs();
    }
    #endregion

    #region Private methods

    void InitializeInputActions()
    {
        // This replaces any PlayerInput assigned in the inspector with the one on this object.
        playerInput = GetComponent<PlayerInput>();
        // Each name must exist in the action asset, or the lookup throws.
        movementInputAction = playerInput.actions["Move"];
        interactInputAction = playerInput.actions["Interact"];
        pauseInputAction = playerInput.actions["Pause"];
    }

    void ReadInputs()
    {
        MovementInput = movementInputAction.ReadValue<Vector2>();
        // The pressed flags are true only in the frame the button went down; a reader that checks
        // in a later frame sees false.
        InteractInputPressed = interactInputAction.WasPressedThisFrame();
		PauseInputPressed = pauseInputAction.WasPressedThisFrame();
    }

    public void ChangeActionMap(EActionMaps actionMap)
    {
        // The map names must match the action asset; an enum value with no case leaves the map
        // unchanged.
        switch (actionMap)
        {
            case EActionMaps.PLAYER:
                playerInput.SwitchCurrentActionMap("Player");
                break;
            case EActionMaps.UI:
                playerInput.SwitchCurrentActionMap("UI");
                break;
        }
    }
    public void ChangeActionMapToPlayer()
    {
        ChangeActionMap(EActionMaps.PLAYER);
    }
    public void ChangeActionMapToUI()
    {
        ChangeActionMap(EActionMaps.UI);
    }
    #endregion
}
