/*
 * Builds the body of the registration request, and JsonUtility writes its public fields under
 * these exact names. The constructor makes the display name from the first name and surnames, sets
 * the role, and attaches a device id kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public class JsonObjectRegisterUser
{
    public string usuario;
    public string password;
    public string email;
    public string nombre;
    public string apellidos;
    public string nombre_a_mostrar;
    public string rol;
    public string id_dispositivo;

    public JsonObjectRegisterUser(string usuario, string password, string email, string nombre, string apellidos)
    {
        this.usuario = usuario;
        this.password = password;
        this.email = email;
        this.nombre = nombre;
        this.apellidos = apellidos;
        // For example, nombre "A" and apellidos "B" give "A B".
        nombre_a_mostrar = nombre + " " + apellidos;
        rol = "subscriber";
        id_dispositivo = GenerateDeviceId();
    }

    string GenerateDeviceId()
    {
        // GetInt returns 0 for a missing key, so 0 means no id is stored yet. Random.Range with
        // int bounds excludes the maximum, giving 1 to 999999998, so a generated id is never 0 and
        // is reused on later calls.
        if(PlayerPrefs.GetInt("device-id") == 0)
        {
            int newDeviceId = UnityEngine.Random.Range(1, 999999999);
            PlayerPrefs.SetInt("device-id", newDeviceId);
            return newDeviceId.ToString();
        }
        else
        {
            return PlayerPrefs.GetInt("device-id").ToString();
        }
    }

}
