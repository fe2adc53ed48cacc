/// <summary>
/// Describes one gallery entry by index, two ids, two URLs, type and text.
/// </summary>
[System.Serializable]
public class GalleryItem
{
    public int index;
    public int attachmentid;
    public int id;
    public string url;
    public string thumb_url;
    public string type;
    public string title;
    public string caption;
}
