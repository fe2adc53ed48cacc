/// <summary>
/// One tab with an id, two labels, a menu-visibility flag and key.
/// </summary>
[System.Serializable]
public class Tab
{
    public int id;
    public string default_label;
    public string label;
    public bool show_in_menu;
    public string tab_key;
}
