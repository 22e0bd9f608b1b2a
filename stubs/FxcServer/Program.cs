// Replacement for the WelsaRix FXC server: starts the TDS front for its database (Tds.cs) and serves
// the HTTP side on loopback: SOAP wfApi AuthenticateUser (user id, or 0), POST /token (bearer tokens
// kept in memory) and POST /api/messages (stores the message for the token's user, answers its id).
// Settings: FXC_DB (Npgsql connection string), FXC_TDS_PORT / --tds-port, FXC_HTTP_PORT / --http-port.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Npgsql;

string Setting(string arg, string env, string def)
{
    int i = Array.IndexOf(args, arg);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(env) ?? def;
}

var connString = Setting("--db", "FXC_DB", "Host=127.0.0.1;Port=5432;Database=fxc;Username=fxc;Password=fxc");
int tdsPort = int.Parse(Setting("--tds-port", "FXC_TDS_PORT", "14330"));
int httpPort = int.Parse(Setting("--http-port", "FXC_HTTP_PORT", "5080"));
var db = NpgsqlDataSource.Create(connString);
var tokens = new ConcurrentDictionary<string, (long User, DateTime Expires)>();

Tds.Start(tdsPort, db);
Console.WriteLine($"fxc: TDS on 127.0.0.1:{tdsPort}, HTTP on 127.0.0.1:{httpPort}");

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{httpPort}");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

// The user's id when the name and password match, else 0.
long Authenticate(string user, string password)
{
    using var cmd = db.CreateCommand("SELECT xUserID FROM dbo.fxtb_Users WHERE xUserName = @u::citext AND xPassword = @p");
    cmd.Parameters.AddWithValue("u", user ?? "");
    cmd.Parameters.AddWithValue("p", password ?? "");
    return cmd.ExecuteScalar() is long id ? id : 0;
}

app.MapPost("/services/wfApi.asmx", async (HttpRequest req) =>
{
    XNamespace ns = "http://welsarixserver/services/";
    var call = XDocument.Parse(await new StreamReader(req.Body).ReadToEndAsync()).Descendants(ns + "AuthenticateUser").FirstOrDefault();
    if (call == null)
        return Results.Content("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Client</faultcode><faultstring>Only AuthenticateUser is supported</faultstring></soap:Fault></soap:Body></soap:Envelope>",
            "text/xml; charset=utf-8", null, 500);
    long id = Authenticate((string)call.Element(ns + "userName"), (string)call.Element(ns + "password"));
    Console.WriteLine($"soap: AuthenticateUser({(string)call.Element(ns + "userName")}) -> {id}");
    return Results.Content("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
        "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
        $"<AuthenticateUserResponse xmlns=\"{ns}\"><AuthenticateUserResult>{id}</AuthenticateUserResult></AuthenticateUserResponse>" +
        "</soap:Body></soap:Envelope>", "text/xml; charset=utf-8");
});

app.MapPost("/token", async (HttpRequest req) =>
{
    if (!req.HasFormContentType) return Results.Json(new { error = "invalid_request" }, statusCode: 400);
    var form = await req.ReadFormAsync();
    if (form["grant_type"] != "password") return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
    long user = Authenticate(form["username"], form["password"]);
    Console.WriteLine($"rest: token for {form["username"]} -> {user}");
    if (user == 0)
        return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, statusCode: 400);
    string token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    var now = DateTime.UtcNow;
    tokens[token] = (user, now.AddSeconds(3600));
    return Results.Json(new JsonObject
    {
        ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 3600, ["userName"] = form["username"].ToString(),
        [".issued"] = now.ToString("r"), [".expires"] = now.AddSeconds(3600).ToString("r"),
    });
});

app.MapPost("/api/messages", async (HttpRequest req) =>
{
    string auth = req.Headers.Authorization.ToString();
    if (!auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) || !tokens.TryGetValue(auth[7..].Trim(), out var t) || t.Expires < DateTime.UtcNow)
        return Results.Json(new { message = "Authorization has been denied for this request." }, statusCode: 401);
    JsonNode m;
    try { m = JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync(), new JsonNodeOptions { PropertyNameCaseInsensitive = true })?["message"]; }
    catch (System.Text.Json.JsonException) { m = null; }
    if (m is not JsonObject) return Results.Json(new { message = "The request is invalid." }, statusCode: 400);

    string Text(JsonNode n, string k) => n?[k]?.ToString();
    int? Flag(JsonNode n, string k) => n?[k] is JsonValue v && v.TryGetValue(out bool b) ? (b ? 1 : 0) : null;
    object V(object v) => v ?? DBNull.Value;
    await using var conn = await db.OpenConnectionAsync();
    await using var tx = await conn.BeginTransactionAsync();
    async Task<object> Run(string sql, params object[] values)
    {
        await using var cmd = new NpgsqlCommand(sql, conn, tx);
        foreach (var v in values) cmd.Parameters.Add(new NpgsqlParameter { Value = V(v) });
        return await cmd.ExecuteScalarAsync();
    }
    var id = (long)await Run("INSERT INTO dbo.fxtb_Messages (xUserID, xSenderName, xSenderCompany, xSubject, xNote, xBillingCode, xPriority, " +
        "xScheduleDate, xPreview, xNotifyOnSuccess, xNotifyOnFailure) VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9::smallint, $10::smallint, $11::smallint) RETURNING xMessageID",
        t.User, Text(m, "senderName"), Text(m, "senderCompany"), Text(m, "subject"), Text(m, "note"), Text(m, "billingCode"),
        m["priority"] is JsonValue p && p.TryGetValue(out int pr) ? pr : null, Text(m, "scheduleDate"),
        Flag(m, "preview"), Flag(m, "notifyOnSuccess"), Flag(m, "notifyOnFailure"));
    foreach (var r in m["recipients"] as JsonArray ?? [])
        await Run("INSERT INTO dbo.fxtb_Message_Recipients (xMessageID, xIsRawFax, xAddress, xCompany, xName, xNotifyAddress) VALUES ($1, $2::smallint, $3, $4, $5, $6)",
            id, Flag(r, "isRawFax"), Text(r, "address"), Text(r, "company"), Text(r, "name"), Text(r, "notifyAddress"));
    foreach (var d in m["documents"] as JsonArray ?? [])
        await Run("INSERT INTO dbo.fxtb_Message_Documents (xMessageID, xName, xPath, xIsMerge) VALUES ($1, $2, $3, $4::smallint)",
            id, Text(d, "name"), Text(d, "path"), Flag(d, "isMerge"));
    foreach (var tracking in m["trackings"] as JsonArray ?? [])
        await Run("INSERT INTO dbo.fxtb_Message_Trackings (xMessageID, xLabel, xValue) VALUES ($1, $2, $3)", id, Text(tracking, "label"), Text(tracking, "value"));
    await tx.CommitAsync();
    Console.WriteLine($"rest: message {id} stored for user {t.User}");
    return Results.Json(new { messageID = id.ToString() });
});

app.Run();
