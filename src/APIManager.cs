/*
 * Talks to a web service through UnityWebRequest coroutines. Login posts the credentials as JSON,
 * stores the reply in PersistentData.userData and shows success or error through UIManager. It
 * then fetches the activity list with the returned bearer token and adds each activity to
 * PersistentData.activities. Registration first GETs a token for this device id, then posts the
 * new user with that token and turns the reply code into a message. Get and Post leave their
 * request in getMethodRequest and postMethodRequest, and callers read those fields after yielding
 * on them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Send a GET a POST requests to the server.
/// </summary>
public class APIManager : Singleton<APIManager>
{
	/// <summary>
	/// Base address; each endpoint name below is appended to it, as in URL + URL_LOGIN.
	/// </summary>
	[SerializeField] string URL = "https://www.travel-activities.example/wp-json/wp-travel/v1/";
	string URL_LOGIN = "login";
	string URL_REGISTER = "registrar-usuario";
	string URL_TOKEN_REGISTER = "get-token-registrar-user";
	string URL_ACTIVITIES = "actividades";

	Activities requestedActivityData;
	RegisterToken requestedRegisterToken;
	RegisterResponse registerResponse;
	/// <summary>
	/// Each field is replaced by the next Get or Post, so a caller must read it before starting
	/// another request of the same kind.
	/// </summary>
	UnityWebRequest getMethodRequest;
	UnityWebRequest postMethodRequest;

	/// <summary>
	/// Raised with true before each send and false after it. The delegate is static, so a
	/// subscriber stays on it until it removes itself.
	/// </summary>
	public static Action<bool> OnRequest;

	public void LoginUser(string username, string password)
	{
		StartCoroutine(LoginUserCoroutine(username, password));
	}

	IEnumerator LoginUserCoroutine(string username, string password)
	{
		JsonObjectUser jsonObject = new JsonObjectUser(username, password);
		string jsonUserString = JsonUtility.ToJson(jsonObject);

		yield return StartCoroutine(Post(URL + URL_LOGIN, jsonUserString));

		// A server that can't be reached sends no reply to read, so the login error shows.
		if(postMethodRequest.result == UnityWebRequest.Result.ConnectionError)
		{
			StaticInstance<UIManager>.Instance.ShowLoginErrorMessage(true);
			yield break;
		}

		// Deserialize
		PersistentData.userData = JsonUtility.FromJson<User>(postMethodRequest.downloadHandler.text);
		// code is the status the server writes in the JSON body, not the HTTP result of the
		// request.
		if(PersistentData.userData.code != 200)
		{
			StaticInstance<UIManager>.Instance.ShowLoginErrorMessage(true);
		}
		else
		{
			StaticInstance<UIManager>.Instance.ShowLoginSuccessMessage(true);
		}

		// Get activities
		yield return StartCoroutine(GetActivityData());
	}

	IEnumerator Post(string url, string bodyJsonString, string token = null)
	{
		// This overload sends the string as the raw body with the given Content-Type.
		postMethodRequest = UnityWebRequest.Post(url, bodyJsonString, "application/json");

		postMethodRequest.downloadHandler = new DownloadHandlerBuffer();

		// The authorization and accept headers are added only when a token is passed; login posts
		// without one.
		if(token != null)
		{
			postMethodRequest.SetRequestHeader("Authorization", "Bearer "+ token);
			postMethodRequest.SetRequestHeader("Accept", "application/json");
		}

		// Loading effect on
		OnRequest?.Invoke(true);
		// Wait to get response
		yield return postMethodRequest.SendWebRequest();
		// Loading effect off
		OnRequest?.Invoke(false);
	}

	public IEnumerator GetActivityData()
	{
		// Yielding on Get waits over frames until the request is done, so getMethodRequest holds
		// the response below.
		yield return StartCoroutine(Get(URL + URL_ACTIVITIES, PersistentData.userData.data.token));

		// Deserialize
		requestedActivityData = JsonUtility.FromJson<Activities>(getMethodRequest.downloadHandler.text);

		// Entries are keyed by term_id, so an id already stored from an earlier call keeps its
		// first copy and the new one is skipped.
		foreach (Activity activity in requestedActivityData.data)
		{
			if(!PersistentData.activities.ContainsKey(activity.term_id))
			{
				PersistentData.activities.Add(activity.term_id, activity);
			}
		}
	}

	IEnumerator Get(string url, string token = null, string parameters = null)
	{
		// parameters is appended as is, so it must carry its own question mark, e.g. url +
		// "?id_dispositivo=42".
		string finalUrl = parameters == null ? url : url+ parameters ;
		getMethodRequest = new UnityWebRequest(finalUrl, "GET");
		getMethodRequest.downloadHandler = new DownloadHandlerBuffer();

		if(token != null)
		{
			// Set the token to the header
			getMethodRequest.SetRequestHeader("Authorization", "Bearer " + token);
			getMethodRequest.SetRequestHeader("User-Agent", "insomnia/11.0.2");
		}

		// Loading effect on
		OnRequest?.Invoke(true);
		// wait to get response
		yield return getMethodRequest.SendWebRequest();
		// Loading effect off
		OnRequest?.Invoke(false);
	}

	public void RegisterUser(string userName, string password, string email, string name, string lastNames)
	{
		StartCoroutine(RegisterUserCoroutine(userName, password, email , name, lastNames)); 
	}

	IEnumerator RegisterUserCoroutine(string userName, string password, string email, string name, string lastNames)
	{
		// Building the object also fixes the device id, which the token request below sends as a
		// query parameter.
		JsonObjectRegisterUser jsonObject = new JsonObjectRegisterUser(userName, password, email, name, lastNames);
		string userData = JsonUtility.ToJson(jsonObject);

		// Get key from server
		yield return StartCoroutine(Get(URL + URL_TOKEN_REGISTER, null, "?id_dispositivo=" + jsonObject.id_dispositivo));

		// A server that can't be reached sends no token, so the unknown error shows.
		if(getMethodRequest.result == UnityWebRequest.Result.ConnectionError)
		{
			ShowRegisterMessage(new RegisterResponse());
			yield break;
		}

		requestedRegisterToken = JsonUtility.FromJson<RegisterToken>(getMethodRequest.downloadHandler.text);

		// The registration post is authorized with the token just fetched, so the token request
		// must complete first.
		yield return StartCoroutine(Post(URL + URL_REGISTER, userData, requestedRegisterToken.data.token));

		registerResponse = JsonUtility.FromJson<RegisterResponse>(postMethodRequest.downloadHandler.text);
		ShowRegisterMessage(registerResponse);
	}

	/// <summary>
	/// Turns the reply code into the text shown: 200 passes an empty string, and any code not
	/// listed gets the generic message.
	/// </summary>
	private void ShowRegisterMessage(RegisterResponse response)
	{
		if(response.code == 200)
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("");
		}
		else if (response.code == 400)
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("Revisa los datos introducidos por favor.");
		}
		else if (response.code == 409)
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("Ya existe una cuenta con ese usuario o email.");
		}
		else if (response.code == 403)
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("Forbidden.");
		}
		else if (response.code == 500)
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("Internal server error");
		}
		else
		{
			StaticInstance<UIManager>.Instance.ShowRegisterMessage("Unknow error, try again later.");
		}
	}
}
