/*
 * Runs the menu's intro and exit using one two-second alpha fade on the black screen. Start
 * reveals the logos, holds them for three seconds and covers them again, then toggles both
 * canvases off and plays the menu audio. LoadGame covers the screen and then loads the "Game"
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    private AudioSource audioSource;

    public CanvasGroup blackScreen;
    public CanvasGroup logosCanvas;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(FadeScreenCoroutine(false, blackScreen));
        yield return new WaitForSeconds(3f);
        yield return StartCoroutine(FadeScreenCoroutine(true, blackScreen));

        logosCanvas.Toggle(false);
        blackScreen.Toggle(false);
        audioSource.Play();
    }

    private IEnumerator FadeScreenCoroutine(bool fadeIn, CanvasGroup screen)
    {
        float counter = 0f;
        float fadeDuration = 2f;
        // fadeIn drives alpha from 0 to 1, making the screen opaque; one second into the
        // two-second fade, alpha is 0.5.
        float startingAlpha = fadeIn ? 0f : 1f;
        float targetAlpha = fadeIn ? 1f : 0f;

        while (counter < fadeDuration)
        {
            screen.alpha = Mathf.Lerp(startingAlpha, targetAlpha, counter / fadeDuration);
            counter += Time.deltaTime;
            yield return null;
        }

        // The loop ends before the Lerp factor reaches 1, so the exact target alpha is set here.
        screen.alpha = targetAlpha;
    }

    public void LoadGame()
    {
        StartCoroutine(ChangeToGameCoroutine());
    }

    private IEnumerator ChangeToGameCoroutine()
    {
        // Makes the black screen catch clicks so menu buttons can't fire again during the fade.
        blackScreen.interactable = true;
        blackScreen.blocksRaycasts = true;
        yield return FadeScreenCoroutine(true, blackScreen);

        SceneManager.LoadScene("Game");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
