/*
 * Reply of the register-token request; APIManager reads data.token to authorize the registration
 * post.
 */
using System;

[Serializable]
public class RegisterToken
{
    public int code;
    public bool error;
    public RegisterTokenData data;
    public string message;
}
