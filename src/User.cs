/*
 * A response envelope holds one UserData record. That record carries a token, email, two name
 * forms and an integer id.
 */
using UnityEngine;

[System.Serializable]
public class User
{
    public int code;
    public bool error;
    public UserData data;
    public string message;
}

[System.Serializable]
public class UserData
{
    public string token;
    public string email;
    public string niceName;
    public string displayName;
    public int id;
}
