/*
 * Token payload inside RegisterToken, with the token string and two integer fields.
 */
using System;
using UnityEngine;

[Serializable]
public class RegisterTokenData
{
    public string token;
    public int lat;
    public int expires_in;
}
