using UnityEngine;

public class PauseManager : MonoBehaviour
{
    /// <summary>
    /// Polled every frame; the pause input only opens the menu and never closes it.
    /// </summary>
    private void Update() => PauseGameInput();

    /// <summary> Checks if the game needs to be paused and stops the game. </summary>
    private void PauseGameInput()
    {
        if (StaticInstance<InputManager>.Instance.PauseInputPressed)
        {
            PauseGame();
        }
    }

    /// <summary> Pauses the game. </summary>
    private void PauseGame()
    {
        // Time.timeScale is left alone; the pause menu swaps input to the UI action map instead.
        StaticInstance<UIManager>.Instance.EnablePauseMenu(true);
    }
}
