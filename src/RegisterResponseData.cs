/*
 * Serializable shape for a user's token, email, names and id, with field names used as the JSON
 * keys.
 */
using System;

[Serializable]
public class RegisterResponseData
{
    public string token;
    public string user_email;
    public string user_nicename;
    public string user_display_name;
    public int id_user;
}
