/// <summary>
/// Holds a username and password, both set once by the constructor.
/// </summary>
public class JsonObjectUser 
{
    public JsonObjectUser(string username, string password)
    {
        this.username = username;
        this.password = password;
    }
    public string username;
    public string password;
}
