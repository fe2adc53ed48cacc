using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods
{
    /// <summary> Toggles a Canvas Group depending on the value of enable. </summary>
    public static void Toggle(this CanvasGroup c, bool enable)
    {
        c.alpha = enable ? 1 : 0;
        c.interactable = enable;
        c.blocksRaycasts = enable;
    }
}
