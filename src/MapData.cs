/// <summary>
/// Stores latitude and longitude as strings, with a location string and integer zoom.
/// </summary>
[System.Serializable]
public class MapData 
{
    public string lat;
    public string lng;
    public string loc;
    public int zoomlevel;
    public string use_lat_lng;
}
