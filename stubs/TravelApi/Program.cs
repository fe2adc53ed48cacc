// Stand-in for the travel site's WordPress REST API (wp-travel), written for the game's APIManager.
// Users and tokens are kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

string port = args.Length > 0 ? args[0] : "5080";
WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
WebApplication app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + port);
object gate = new object();
Dictionary<string, string> devices = new Dictionary<string, string>();
Dictionary<string, User> sessions = new Dictionary<string, User>();
List<User> users = new List<User>();
app.Use(async (ctx, next) =>
{
	ctx.Response.OnStarting(() =>
	{
		Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} {ctx.Response.StatusCode}");
		return Task.CompletedTask;
	});
	await next();
});
const string B = "/wp-json/wp-travel/v1/";

app.MapGet(B + "get-token-registrar-user", (HttpRequest r) =>
{
	string dev = r.Query["id_dispositivo"];
	if (string.IsNullOrEmpty(dev))
		return R(400, new JsonObject(), "id_dispositivo is required");
	string tok = Guid.NewGuid().ToString("N");
	lock (gate)
		devices[tok] = dev;
	return R(200, new JsonObject { ["token"] = tok, ["lat"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["expires_in"] = 3600 }, "Token issued");
});

app.MapPost(B + "registrar-usuario", async (HttpRequest r) =>
{
	JsonObject b = await Body(r);
	string tok = Bearer(r), name = S(b, "usuario"), pass = S(b, "password"), mail = S(b, "email");
	lock (gate)
	{
		if (tok == null || !devices.TryGetValue(tok, out string dev) || (b != null && dev != S(b, "id_dispositivo")))
			return R(403, new JsonObject(), "Invalid registration token");
		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pass) || string.IsNullOrEmpty(mail) || !mail.Contains('@'))
			return R(400, new JsonObject(), "Missing or invalid fields");
		if (users.Any(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(u.Email, mail, StringComparison.OrdinalIgnoreCase)))
			return R(409, new JsonObject(), "User name or email already taken");
		User u = new User(users.Count + 1, name, pass, mail, S(b, "nombre_a_mostrar"), S(b, "rol"));
		users.Add(u);
		return R(200, new JsonObject { ["token"] = Session(u), ["user_email"] = u.Email, ["user_nicename"] = u.Name, ["user_display_name"] = u.Display, ["id_user"] = u.Id }, "User registered");
	}
});

app.MapPost(B + "login", async (HttpRequest r) =>
{
	JsonObject b = await Body(r);
	string name = S(b, "username"), pass = S(b, "password");
	lock (gate)
	{
		User u = users.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.Pass == pass);
		if (u == null)
			return R(403, new JsonObject(), "Invalid user name or password");
		return R(200, new JsonObject { ["token"] = Session(u), ["email"] = u.Email, ["niceName"] = u.Name, ["displayName"] = u.Display, ["id"] = u.Id }, "Logged in");
	}
});

app.MapGet(B + "actividades", (HttpRequest r) =>
{
	string tok = Bearer(r);
	lock (gate)
		if (tok == null || !sessions.ContainsKey(tok))
			return R(401, new JsonArray(), "Not authorized");
	return R(200, JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "activities.json"))), "Activities");
});

await app.StartAsync();
Console.WriteLine("listening on " + app.Urls.First());
await app.WaitForShutdownAsync();

string Session(User u)
{
	string tok = Guid.NewGuid().ToString("N");
	sessions[tok] = u;
	return tok;
}

static IResult R(int code, JsonNode data, string msg) => Results.Content(new JsonObject { ["code"] = code, ["error"] = code != 200, ["data"] = data, ["message"] = msg }.ToJsonString(), "application/json", null, code);

static string Bearer(HttpRequest r)
{
	string h = r.Headers.Authorization;
	return h != null && h.StartsWith("Bearer ") ? h.Substring(7).Trim() : null;
}

static async Task<JsonObject> Body(HttpRequest r)
{
	try
	{
		return await JsonNode.ParseAsync(r.Body) as JsonObject;
	}
	catch
	{
		return null;
	}
}

static string S(JsonObject o, string k) => o?[k]?.ToString();

record User(int Id, string Name, string Pass, string Email, string Display, string Role);
