/*
 * Runs the game's screens from one singleton: login and register forms, tutorial text, HUD and
 * controls hints, port and activities menus, pause menu, interact overlay and picked-trash
 * feedback. Most panels are CanvasGroups, shown or hidden either instantly through Toggle or over
 * fadeTime seconds by the FadeMenu coroutine. FadeMenu can also switch the InputManager's action
 * map so that input follows the visible menu. Login and register buttons pass field text to
 * APIManager, and the Show…Message methods display outcomes. A successful login opens the
 * tutorial, and the tutorial's last step calls EnableHUD, which raises OnHUDShown to unlock
 * movement and starts the controls walkthrough.
 */
using System.Collections;
using NaughtyAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    #region Port Menu Variables
    [HorizontalLine(color: EColor.Blue)]
    [Foldout("Port Menu")]
    [SerializeField] private CanvasGroup portMenuCanvasGroup;
    [Foldout("Port Menu")]
    [SerializeField] private TMP_Text activityTitle;
    [Foldout("Port Menu")]
    [SerializeField] private TMP_Text trashAmount;
    [Foldout("Port Menu")]
    [SerializeField] private Image activityLogo;
    /// <summary>
    /// Stored by EnablePortMenu and read by OpenActivitiesURL. It stays null until a port menu has
    /// been shown.
    /// </summary>
    private string activitiesUrl;
    #endregion

    #region Pause Menu Variables
    [HorizontalLine(color: EColor.Orange)]
    [Foldout("Pause Menu")]
    [SerializeField] private CanvasGroup pauseMenuCanvas;
    #endregion

    #region Interact and Animation Variables
    [HorizontalLine(color: EColor.Pink)]
    [Foldout("Interact Overlay")]
    [SerializeField] private CanvasGroup interactOverlay;
    #endregion

    #region HUD
    [HorizontalLine(color: EColor.Green)]
    [Foldout("HUD")]
    [SerializeField] private CanvasGroup blackScreen;
    [Foldout("HUD")]
    [SerializeField] private CanvasGroup hudCanvas;
    [Foldout("HUD")]
    [SerializeField] private CanvasGroup mainControlsCanvas;
    [Foldout("HUD")]
    [SerializeField] private CanvasGroup movementControlsCanvas;
    [Foldout("HUD")]
    [SerializeField] private CanvasGroup rotationControlsCanvas;
    /// <summary>
    /// Duration in seconds of each FadeMenu fade. The eco phrase panel fades over half a second
    /// less, so with 1.5 each of its fades takes 1 second.
    /// </summary>
    [SerializeField] private float fadeTime = 1.5f;
    [Foldout("HUD")]
    [SerializeField] private float readTime = 3f;
    #endregion

    #region Starting Tutorial
    [Foldout("Starting Tutorial")]
    [SerializeField] private TMP_Text tutorialText;
    [Foldout("Starting Tutorial")]
    [SerializeField] private CanvasGroup tutorialWindow;
    [Foldout("Starting Tutorial")]
    [SerializeField] private string[] tutorialTexts;
    /// <summary>
    /// Index of the next tutorial text. Nothing here sets it back to zero, so it only grows as
    /// ShowTutorialText is called.
    /// </summary>
    private int textIndex;
    #endregion

    #region Activities
    [HorizontalLine(color: EColor.Red)]
    [Foldout("Activities")]
    [SerializeField] private CanvasGroup activitiesCanvas;
    [Foldout("Activities")]
    [SerializeField] private TMP_Text activityDescription;
    #endregion

    #region Picked Trash
    [HorizontalLine(color: EColor.Violet)]
    [Foldout("Picked Trash")]
    [SerializeField] private TMP_Text pickedTrashText;
    [Foldout("Picked Trash")]
    [SerializeField] private CanvasGroup ecoPhraseCanvas;
    [Foldout("Picked Trash")]
    [SerializeField] private TMP_Text phraseText;
    [Foldout("Picked Trash")]
    [SerializeField] private CanvasGroup firstTrashPanel;
    [Foldout("Picked Trash")]
    [SerializeField] private CanvasGroup upgradeBoatPanel;
    [Foldout("Picked Trash")]
    [SerializeField] private float scaleInTime = .1f;
    [Foldout("Picked Trash")]
    [SerializeField] private float scaleOutTime = .5f;
    /// <summary>
    /// Peak scale of the picked-trash number. It grows from defaultScale to this value in
    /// scaleInTime and shrinks back in scaleOutTime.
    /// </summary>
    [Foldout("Picked Trash")]
    [SerializeField] private float newScale = 1.3f;
    [Foldout("Picked Trash")]
    [SerializeField] private string[] ecoPhrases = { "¡Cada botella que reciclas es un paso hacia un planeta más limpio!",
                                                                                "Tus pequeñas acciones pueden lograr grandes cambios.",
                                                                                "Reciclar es sencillo, y el planeta lo agradece.",
                                                                                "Con cada envase que reciclas, le das más vida al planeta.",
                                                                                "¡Haz del reciclaje tu hábito diario!",
                                                                                "Dale una segunda vida a tus residuos.",
                                                                                "Reciclar no es una obligación, es un acto de amor.",
                                                                                "Cuando reciclas, inspiras a otros a cuidar el planeta.",
                                                                                "Haz que tus residuos cuenten: separa, reduce y reutiliza.",
                                                                                "El cambio empieza en tu cubo de basura.",
                                                                                "Cuidar el planeta es cuidar nuestro hogar.",
                                                                                "Pequeñas acciones crean un mundo mejor.",
                                                                                "Sé parte de la solución, no de la contaminación.",
                                                                                "Tu compromiso verde transforma el mundo.",
                                                                                "Cambia un hábito, cambia el mundo.",
                                                                                "El planeta necesita más actos y menos excusas.",
                                                                                "Ama la Tierra, es el único hogar que tenemos.",
                                                                                "Un mundo limpio es un derecho de todos.",
                                                                                "Cuanto más cuidas la Tierra, más te cuidas tú.",
                                                                                "Vivir en armonía con el planeta es vivir con sabiduría.",
                                                                                "El futuro es renovable, ¡tú también puedes serlo!",
                                                                                "La energía limpia nace de decisiones conscientes.",
                                                                                "Usa el sol, el viento y el agua para encender tu vida.",
                                                                                "Cambia a verde, cambia a energía sostenible.",
                                                                                "Cada kilovatio limpio es una victoria para el planeta.",
                                                                                "Ser sostenible no es difícil, es imprescindible.",
                                                                                "Energía renovable, futuro responsable.",
                                                                                "Vivir con energía limpia es vivir con responsabilidad.",
                                                                                "Apuesta por lo natural: energía solar, eólica y amor por el planeta.",
                                                                                "Elige energía que no contamine tu futuro.",
                                                                                "Tú tienes el poder de cambiar el mundo.",
                                                                                "Ser ecológico es ser valiente.",
                                                                                "Cada vez que eliges verde, eliges vida.",
                                                                                "Pequeños actos, cuando se suman, hacen revoluciones.",
                                                                                "Tu ejemplo puede inspirar a toda una comunidad.",
                                                                                "El mejor momento para actuar por el planeta es ahora.",
                                                                                "Si quieres un mundo mejor, empieza por ti.",
                                                                                "Un futuro limpio comienza con decisiones conscientes hoy.",
                                                                                "Vive ligero, deja huellas verdes.",
                                                                                "No tienes que hacerlo todo, solo empezar.",
                                                                                "Que tus hábitos cuenten para la Tierra.",
                                                                                "Ser ecológico nunca pasó de moda, ¡es el futuro!",
                                                                                "Hoy eliges: cuidar o contaminar. ¡Elige bien!",
                                                                                "Más verde, más vida.",
                                                                                "Respira hondo... ¡y cuida ese aire que respiras!",
                                                                                "Súmate al cambio, el planeta te necesita.",
                                                                                "Lo que haces hoy construye el mañana.",
                                                                                "Deja al planeta mejor de como lo encontraste.",
                                                                                "Juntos podemos limpiar el mundo, un acto a la vez.",
                                                                                "Tu amor por la Tierra se demuestra con acciones." };
    /// <summary>
    /// Resting scale of the trash number. Each scale-in starts from it instead of the current
    /// scale.
    /// </summary>
    private float defaultScale = 1f;
    /// <summary>
    /// Handle of the running eco phrase coroutine, kept so that ShowPhrase can stop it before
    /// starting a new one.
    /// </summary>
    private Coroutine c_showEcoPhrase;
    /// <summary>
    /// Handle of the controls walkthrough. EnablePortMenu and ShowFirstTrashMenu stop it and hide
    /// mainControlsCanvas so the hints do not stay over those menus.
    /// </summary>
    private Coroutine c_showControls;
    #endregion

    #region Login Variables
    [HorizontalLine(color: EColor.Yellow)]
    [Foldout("Login Menu")]
    [SerializeField] private CanvasGroup loginCanvas;
    [Foldout("Login Menu")]
    [SerializeField] private TMP_Text errorTextField;
    [Foldout("Login Menu")]
    [SerializeField] private TMP_Text successTextField;
    [Foldout("Login Menu")]
    [SerializeField] private TMP_InputField userNameField;
    [Foldout("Login Menu")]
    [SerializeField] private TMP_InputField passwordField;
    [Foldout("Login Menu")]
    [SerializeField] private GameObject loadingIcon;
    #endregion

    #region Register Variables
    [HorizontalLine(color: EColor.Indigo)]
    [Foldout("Register Menu")]
    [SerializeField] private CanvasGroup registerCanvas;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_InputField userNameRegisterField;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_InputField passwordRegisterField;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_InputField emailRegisterField;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_InputField nameRegisterField;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_InputField lastNameRegisterField;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_Text successRegisterMessage;
    [Foldout("Register Menu")]
    [SerializeField] private TMP_Text errorRegisterMessage;
    /// <summary>
    /// One handle is shared by the port menu and interact overlay fades, so starting either one
    /// stops any unfinished fade of the other. The stopped menu keeps whatever partial alpha it had
    /// reached.
    /// </summary>
    private Coroutine c_fadeMenu;
    #endregion

    #region Events
    /// <summary>
    /// Raised with true by EnableHUD. PlayerMovement subscribes to it to turn movement on or off.
    /// </summary>
    public static System.Action<bool> OnHUDShown;
    #endregion

    /// <summary> Enables the Port Menu  </summary>
    public void EnablePortMenu(string activityTitle, Sprite activityLogo, string activitiesUrl, int trashAmount)
    {
        // The parameters share names with the fields, so the fields are reached through this.
        this.activityTitle.text = activityTitle;
        this.activitiesUrl = activitiesUrl;
        this.activityLogo.sprite = activityLogo;
        this.trashAmount.text = trashAmount.ToString();
        // Hides the interact prompt instantly while the port menu covers the screen.
        // DisablePortMenu shows it again.
        interactOverlay.Toggle(false);
        if (c_showControls != null)
        {
            StopCoroutine(c_showControls);
            mainControlsCanvas.Toggle(false);
        }

        if (c_fadeMenu != null)
        {
            StopCoroutine(c_fadeMenu);
        }

        // FadeMenu switches to the UI map before fading in, so gameplay input stops at once. The
        // menu only becomes clickable once it is fully visible.
        c_fadeMenu = StartCoroutine(FadeMenu(portMenuCanvasGroup, true, EActionMaps.UI));

    }

    /// <summary> Disables the Port Menu  </summary>
    public void DisablePortMenu()
    {
        // Restores the interact prompt instantly, before the port menu has faded out.
        interactOverlay.Toggle(true);
        if (c_fadeMenu != null)
        {
            StopCoroutine(c_fadeMenu);
        }
        // The PLAYER map is restored only after the menu has fully faded out, so movement input
        // stays off during the fade.
        c_fadeMenu = StartCoroutine(FadeMenu(portMenuCanvasGroup, false, EActionMaps.PLAYER));
    }

    /// <summary> Open the network's web with the information gathered by the ports. </summary>
    public void OpenActivitiesURL()
    {
        // The URL is the one given to the most recent EnablePortMenu call.
        Application.OpenURL(activitiesUrl);
    }

    /// <summary> Enables or disables the pause menu depending on the state of the bool variable. </summary>
    public void EnablePauseMenu(bool enable)
    {
        // Applied instantly, unlike the port menu: alpha, interactivity and the action map all
        // change in the same frame.
        pauseMenuCanvas.alpha = enable ? 1 : 0;
        pauseMenuCanvas.interactable = enable;
        pauseMenuCanvas.blocksRaycasts = enable;
        StaticInstance<InputManager>.Instance.ChangeActionMap(enable ? EActionMaps.UI : EActionMaps.PLAYER);
    }

    public void FadeOutBlackScreen()
    {
        StartCoroutine(FadeBlackScreenCoroutine());
    }

    /// <summary>
    /// The handle is kept so that a later menu can cut the walkthrough short.
    /// </summary>
    public void ShowControls() => c_showControls = StartCoroutine(ShowControlsCoroutine());

    /// <summary>
    /// With fadeTime 1.5 and readTime 3, the walkthrough lasts 13.5 seconds: six fades of 1.5 and
    /// two reads of 3. The rotation hint is not faded out by itself; only mainControlsCanvas fades
    /// at the end.
    /// </summary>
    private IEnumerator ShowControlsCoroutine()
    {
        // Yielding the FadeMenu enumerator runs it as part of this coroutine, so each step waits
        // for the previous fade to finish.
        yield return FadeMenu(mainControlsCanvas, true);
        yield return FadeMenu(movementControlsCanvas, true);
        yield return new WaitForSeconds(readTime);
        yield return FadeMenu(movementControlsCanvas, false);
        yield return FadeMenu(rotationControlsCanvas, true);
        yield return new WaitForSeconds(readTime);
        yield return FadeMenu(mainControlsCanvas, false);
    }

    /// <summary>
    /// PlayerInteract calls this on trigger enter and exit. Because it shares c_fadeMenu, a quick
    /// exit cancels the fade-in, and the fade-out starts from the current alpha.
    /// </summary>
    public void EnableInteractOverlay(bool enable)
    {
        if (c_fadeMenu != null)
        {
            StopCoroutine(c_fadeMenu);
        }
        c_fadeMenu = StartCoroutine(FadeMenu(interactOverlay, enable));
    }

    public void EnableActivitiesMenu(bool enable) => activitiesCanvas.Toggle(enable);
    public void ChangeActivityDescription(string description) => activityDescription.text = description;

    /// <summary>
    /// Fades the menu's alpha to 1 or 0 over fadeTime. A shown menu becomes clickable only when
    /// fully opaque, and a hidden menu stops being clickable as soon as it starts fading. Passing
    /// NONE leaves the action map untouched.
    /// </summary>
    private IEnumerator FadeMenu(CanvasGroup menu, bool enable, EActionMaps changeActionMap = EActionMaps.NONE)
    {
        if (!enable)
        {
            // Hiding removes clicks and raycast blocking first, so buttons on a half-faded menu
            // cannot be pressed.
            menu.interactable = false;
            menu.blocksRaycasts = false;
        }
        else if (!changeActionMap.Equals(EActionMaps.NONE))
        {
            // Showing switches the input map first, so the new map is active while the menu fades
            // in.
            StaticInstance<InputManager>.Instance.ChangeActionMap(changeActionMap);
        }
        // Locals, so that fades of different menus running at once keep their own state.
        float counter = 0f;
        // Starting from the current alpha lets an interrupted fade continue smoothly. For example,
        // a fade-in stopped at 0.6 and then hidden goes from 0.6 to 0 over a full fadeTime.
        float startingAlpha = menu.alpha;
        float targetAlpha = enable ? 1f : 0f;


        while (counter < fadeTime)
        {
            // counter / fadeTime runs from 0 up to just below 1. With fadeTime 1.5 and counter
            // 0.75, a fade-in sets alpha to 0.5.
            menu.alpha = Mathf.Lerp(startingAlpha, targetAlpha, counter / fadeTime);
            counter += Time.deltaTime;
            yield return null;
        }

        // Snaps to the exact target because the loop exits before the ratio reaches 1. This also
        // covers a fadeTime of zero or less, where the loop never runs.
        menu.alpha = targetAlpha;

        if (enable)
        {
            menu.interactable = true;
            menu.blocksRaycasts = true;
        }

        else if (!changeActionMap.Equals(EActionMaps.NONE))
        {
            // When hiding, the given map is restored only after the fade completes.
            StaticInstance<InputManager>.Instance.ChangeActionMap(changeActionMap);
        }

    }

    private IEnumerator FadeBlackScreenCoroutine()
    {
        // Fades without changing the action map, and the black screen ends non-interactive and not
        // blocking raycasts.
        yield return StartCoroutine(FadeMenu(blackScreen, false));
    }

    #region Login Methods

    /// <summary> Enables or Disables the login menu. </summary>
    public void EnableOrDisableLoginMenu(bool enable)
    {
        // Toggle changes alpha and interactivity at once. The fields are cleared both on opening
        // and on closing.
        loginCanvas.Toggle(enable);
        ClearLoginFields();
    }

    public void SendLoginData()
    {
        // Sends the raw text of both fields to APIManager; nothing is validated here.
        StaticInstance<APIManager>.Instance.LoginUser(userNameField.text, passwordField.text);
    }

    public void ShowLoginErrorMessage(bool show)
    {
        StartCoroutine(ShowLoginErrorMessageCoroutine(show));
    }

    public void ClearLoginFields()
    {
        userNameField.text = "";
        passwordField.text = "";
    }

    /// <summary>
    /// Clears the fields, applies one alpha for 2 seconds, then the opposite one. With show true
    /// the error appears and then hides; with show false it is hidden for 2 seconds and then made
    /// visible.
    /// </summary>
    private IEnumerator ShowLoginErrorMessageCoroutine(bool show)
    {
        ClearLoginFields();
        errorTextField.color = new Color(errorTextField.color.r, errorTextField.color.g, errorTextField.color.b, show ? 1f : 0f);
        yield return new WaitForSeconds(2f);
        errorTextField.color = new Color(errorTextField.color.r, errorTextField.color.g, errorTextField.color.b, show ? 0f : 1f);
    }

    public void ShowLoginSuccessMessage(bool show)
    {
        StartCoroutine(ShowLoginSuccessMessageCoroutine(show));
    }

    /// <summary>
    /// After the success text has shown for 1 second, opens the tutorial window. On the first run,
    /// ShowTutorialText also hides the login canvas, because textIndex is still 0.
    /// </summary>
    private IEnumerator ShowLoginSuccessMessageCoroutine(bool show)
    {
        userNameField.text = "";
        passwordField.text = "";
        successTextField.color = new Color(successTextField.color.r, successTextField.color.g, successTextField.color.b, show ? 1f : 0f);
        yield return new WaitForSeconds(1f);
        successTextField.color = new Color(successTextField.color.r, successTextField.color.g, successTextField.color.b, show ? 0f : 1f);
        tutorialWindow.Toggle(true);
        ShowTutorialText();
    }
    #endregion

    #region Register Methods

    /// <summary> Enables or Disables the register menu. </summary>
    public void EnableOrDisableRegisterMenu(bool enable)
    {
        registerCanvas.Toggle(enable);
        ClearRegisterFields();
    }

    public void ClearRegisterFields()
    {
        userNameRegisterField.text = "";
        passwordRegisterField.text = "";
        emailRegisterField.text = "";
        nameRegisterField.text = "";
        lastNameRegisterField.text = "";
    }

    /// <summary>
    /// NaughtyAttributes draws an Inspector button that calls this method, filling the register
    /// form with fixed values.
    /// </summary>
    [Button]
    public void FillRegisterFields()
    {
        userNameRegisterField.text = "tester";
        passwordRegisterField.text = "PLACEHOLDER_PASSWORD";
        emailRegisterField.text = "tester.demo@mail.example";
        nameRegisterField.text = "tester";
        lastNameRegisterField.text = "prueba pruebez";
    }

    /// <summary>
    /// Inspector button that removes all PlayerPrefs keys.
    /// </summary>
    [Button]
    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    public void SendRegisterData()
    {
        // Field order must match the parameter order of RegisterUser: user name, password, email,
        // name, last name.
        StaticInstance<APIManager>.Instance.RegisterUser(userNameRegisterField.text, passwordRegisterField.text, emailRegisterField.text, nameRegisterField.text, lastNameRegisterField.text);
    }

    public void ShowRegisterMessage(string message = "")
    {
        StartCoroutine(ShowRegisterMessageCoroutine(message));
    }

    /// <summary>
    /// An empty message means success: the success text shows for 2 seconds, then the register menu
    /// closes and the login menu opens, clearing both forms. Any other message is shown as the
    /// error text for 2 seconds and then erased.
    /// </summary>
    private IEnumerator ShowRegisterMessageCoroutine(string message = "")
    {
        if (message.Equals(""))
        {
            successRegisterMessage.color = new Color(successRegisterMessage.color.r, successRegisterMessage.color.g, successRegisterMessage.color.b, 1f);
            yield return new WaitForSeconds(2f);
            successRegisterMessage.color = new Color(successRegisterMessage.color.r, successRegisterMessage.color.g, successRegisterMessage.color.b, 0f);
            EnableOrDisableRegisterMenu(false);
            EnableOrDisableLoginMenu(true);
        }
        else
        {
            errorRegisterMessage.text = message;
            yield return new WaitForSeconds(2f);
            errorRegisterMessage.text = "";
        }
    }
    #endregion

    public void EnableHUD()
    {
        hudCanvas.Toggle(true);
        // Toggle(true) turned raycast blocking on, so turning it off again lets clicks pass
        // through the HUD to whatever lies behind it.
        hudCanvas.blocksRaycasts = false;
        StaticInstance<InputManager>.Instance.ChangeActionMap(EActionMaps.PLAYER);
        // The null-conditional call does nothing when no script is subscribed.
        OnHUDShown?.Invoke(true);
        // Starts the walkthrough without stopping a previous one; only the latest handle is kept
        // in c_showControls.
        ShowControls();
    }

    /// <summary>
    /// Advances one text per call. With three texts, the first call hides the login canvas and
    /// shows text 0, the next two calls show texts 1 and 2, and the fourth closes the window and
    /// enables the HUD.
    /// </summary>
    public void ShowTutorialText()
    {
        if (textIndex >= tutorialTexts.Length)
        {
            tutorialWindow.Toggle(false);
            // HUD and controls
            EnableHUD();
            return;
        }
        if (textIndex == 0)
        {
            loginCanvas.Toggle(false);
        }
        tutorialText.text = tutorialTexts[textIndex];
        ++textIndex;
    }

    public void UpdatePickedTrashText(int amount)
    {
        pickedTrashText.text = amount.ToString();
        // Each call starts its own pulse without stopping an earlier one still running.
        StartCoroutine(TrashTextEffect());
    }

    private IEnumerator TrashTextEffect()
    {
        yield return StartCoroutine(ChangeTrashNumberScaleCoroutine(true));
        yield return StartCoroutine(ChangeTrashNumberScaleCoroutine(false));
    }

    /// <summary>
    /// Scales only x and y of the number, keeping z. With the defaults, a scale-in at counter 0.05
    /// of 0.1 gives a scale of 1.15.
    /// </summary>
    private IEnumerator ChangeTrashNumberScaleCoroutine(bool scaleIn)
    {
        float counter = 0;
        float startingScale = scaleIn ? defaultScale : newScale;
        float targetScale = scaleIn ? newScale : defaultScale;
        float time = scaleIn ? scaleInTime : scaleOutTime;

        while (counter < time)
        {
            pickedTrashText.transform.localScale = new Vector3(Mathf.Lerp(startingScale, targetScale, counter / time),
                                                                                    Mathf.Lerp(startingScale, targetScale, counter / time),
                                                                                    pickedTrashText.transform.localScale.z);
            counter += Time.deltaTime;
            yield return null;
        }
        // Sets the exact target scale, since the loop stops before the ratio reaches 1.
        pickedTrashText.transform.localScale = new Vector3(targetScale, targetScale, pickedTrashText.transform.localScale.z);
    }

    /// <summary> Randomly shows an Eco Phrase when picked trash. </summary>
    public void ShowPhrase()
    {
        // Restarting stops the earlier coroutine and hides the panel, so the new phrase does not
        // continue from the old fade.
        if (c_showEcoPhrase != null)
        {
            StopCoroutine(c_showEcoPhrase);
            ecoPhraseCanvas.Toggle(false);
        }
        // The integer overload of Random.Range excludes its maximum, so the index falls between 0
        // and Length minus 1.
        phraseText.text = ecoPhrases[UnityEngine.Random.Range(0, ecoPhrases.Length)];
        c_showEcoPhrase = StartCoroutine(ShowEcoPhrasePanelCoroutine());
    }

    /// <summary>
    /// Fades in over fadeTime minus half a second, holds for 2 seconds, then fades out over the
    /// same time; with the defaults this is 1 + 2 + 1 = 4 seconds. If fadeTime is 0.5 or less, both
    /// loops are skipped and alpha snaps.
    /// </summary>
    private IEnumerator ShowEcoPhrasePanelCoroutine()
    {
        float counter = 0;
        while (counter < fadeTime - 0.5f)
        {
            ecoPhraseCanvas.alpha = Mathf.Lerp(0f, 1f, counter / (fadeTime - 0.5f));
            counter += Time.deltaTime;
            yield return null;
        }
        ecoPhraseCanvas.alpha = 1f;
        yield return new WaitForSeconds(2f);
        counter = 0;
        while (counter < fadeTime - 0.5f)
        {
            ecoPhraseCanvas.alpha = Mathf.Lerp(1f, 0f, counter / (fadeTime - 0.5f));
            counter += Time.deltaTime;
            yield return null;
        }
        ecoPhraseCanvas.alpha = 0f;
    }

    public void ShowFirstTrashMenu(bool enable)
    {
        if (c_showControls != null)
        {
            StopCoroutine(c_showControls);
            mainControlsCanvas.Toggle(false);
        }
        // Not stored in c_fadeMenu, so port and overlay fades cannot cancel it. Showing selects
        // the UI map; hiding returns to PLAYER after the fade.
        StartCoroutine(FadeMenu(firstTrashPanel, enable, enable ? EActionMaps.UI : EActionMaps.PLAYER));
    }

    public void ShowUpgradeBoatMenu(bool enable)
    {
        // Same pattern as the first-trash panel, but it leaves the controls walkthrough running.
        StartCoroutine(FadeMenu(upgradeBoatPanel, enable, enable ? EActionMaps.UI : EActionMaps.PLAYER));
    }
}
