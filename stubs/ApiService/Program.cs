// Stand-in for the maker's API Service, which cannot be had: a small HTTPS service on localhost
// that keeps its sessions and tokens in memory and computes each answer from the call's arguments.
// Usage: ApiService PORT CLIENT_KEY_HEX DIRECTORY_FILE [PARTITION_DN]
// The certificate for localhost is the one that .ci/setup makes and adds to the system's trust.
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using Stubs;

int port = int.Parse(args[0]);
byte[] clientKey = Convert.FromHexString(args[1]);
DirectoryFile directory = DirectoryFile.Read(args[2]);
string partition = args.Length > 3 ? args[3] : null;

var challenges = new ConcurrentDictionary<string, byte>();
var sessions = new ConcurrentDictionary<string, byte>();
var tokens = new Dictionary<string, Token>();
foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "hardtokens.txt")))
{
    string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (f.Length >= 3 && !f[0].StartsWith('#'))
        tokens[f[0]] = new Token { Serial = f[0], Name = string.Join(' ', f[1..^1]), Secret = f[^1], Hard = true };
}
string[] known = { "closesession", "list", "createsofttoken", "assign", "unassign", "delete", "enable", "disable", "setpin",
                   "verify", "whoami", "listunassignedhardtokens", "deleteunassigned", "getversion", "getlicense" };

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(o => o.ListenLocalhost(port, l => l.UseHttps(X509Certificate2.CreateFromPemFile(
    "/usr/local/share/ca-certificates/galtemex-localhost.crt", "/etc/ssl/private/galtemex-localhost.key"))));
var app = builder.Build();

app.Map("/galtemex/api/authentication/v4/RawHttpWithSSL/{function}", async (HttpContext ctx, string function) =>
{
    // Arguments come from the query and, where there is one, the form body, whatever the method.
    var a = ctx.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
    if (ctx.Request.HasFormContentType)
        foreach (var f in await ctx.Request.ReadFormAsync())
            a[f.Key] = f.Value.ToString();
    string Arg(string name) => a.TryGetValue(name, out string v) ? v : null;

    if (function == "getchallenge")
    {
        string challenge = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        challenges[challenge] = 0;
        return Answer("success", challenge);
    }
    if (function == "newsession")
    {
        foreach (string c in challenges.Keys)
        {
            if (Convert.ToBase64String(HMACSHA1.HashData(clientKey, Convert.FromBase64String(c))) == Arg("response") && challenges.TryRemove(c, out _))
            {
                string session = Guid.NewGuid().ToString("N");
                sessions[session] = 0;
                return Answer("success", session);
            }
        }
        return Answer("error", "unknown");
    }
    if (!known.Contains(function))
        return Results.NotFound();
    if (Arg("session") is not string id || !sessions.ContainsKey(id))
        return Answer("unauthorized", null);

    // A user is named by list, assign and verify: an AD-mode user whom the directory lacks is forbidden.
    string user = null, adName = null;
    if (Arg("username") is string username)
    {
        if (Arg("usertype") == "raw")
            user = username;
        else
        {
            string domain = Arg("usertype");
            adName = username;
            int ix = username.IndexOf('\\'), at = username.IndexOf('@');
            if (ix != -1)
                (domain, adName) = (username[..ix], username[(ix + 1)..]);
            else if (at != -1)
                (domain, adName) = (username[(at + 1)..].Split('.')[0], username[..at]);
            if (!directory.IsDomain(domain) || !directory.Users.ContainsKey(adName))
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            user = directory.Domain + "\\" + adName.ToLowerInvariant();
        }
    }

    lock (tokens)
    {
        Token token = Arg("tokenserial") is string serial && tokens.TryGetValue(serial, out Token t) ? t : null;
        if (token == null && new[] { "assign", "unassign", "delete", "enable", "disable", "setpin" }.Contains(function))
            return Answer("error", "Unknown token: " + Arg("tokenserial"));
        switch (function)
        {
            case "closesession":
                sessions.TryRemove(id, out _);
                return Answer("success", "Session closed");
            case "list":
                return Answer("success", List(tok => tok.Owner == user));
            case "listunassignedhardtokens":
                return Answer("success", List(tok => tok.Hard && tok.Owner == null));
            case "createsofttoken":
                var soft = new Token { Serial = Guid.NewGuid().ToString(), Secret = Base32.Encode(RandomNumberGenerator.GetBytes(20)) };
                soft.Name = "Soft token " + soft.Serial[..8];
                tokens[soft.Serial] = soft;
                return Answer("success", new Dictionary<string, string> { ["tokenSerial"] = soft.Serial, ["tokenLink"] = "otpauth://totp/" + soft.Serial + "?secret=" + soft.Secret });
            case "assign":
                token.Owner = user;
                return Answer("success", "Token " + token.Serial + " assigned to " + user);
            case "unassign":
                token.Owner = null;
                return Answer("success", "Token " + token.Serial + " unassigned");
            case "delete":
                tokens.Remove(token.Serial);
                return Answer("success", "Token " + token.Serial + " deleted");
            case "enable":
            case "disable":
                token.Enabled = function == "enable";
                return Answer("success", "Token " + token.Serial + " " + function + "d");
            case "setpin":
                token.Pin = string.IsNullOrEmpty(Arg("pin")) ? null : Arg("pin");
                return Answer("success", token.Pin == null ? "PIN removed" : "PIN set");
            case "verify":
                string password = Arg("password"), otp = Arg("otp");
                if (password == null && otp == null)
                    return Answer("error", "Nothing to verify");
                if (password != null && (adName == null || directory.Users[adName] != password))
                    return Answer("error", "Wrong password");
                if (otp != null && !tokens.Values.Any(tok => tok.Owner == user && tok.Enabled && tok.Accepts(otp)))
                    return Answer("error", "Wrong OTP, or no enabled token assigned");
                return Answer("success", "Verified " + user);
            case "whoami":
                return Answer("success", partition ?? "No partition is attached to this client key");
            case "deleteunassigned":
                var unassigned = tokens.Values.Where(tok => !tok.Hard && tok.Owner == null).ToList();
                unassigned.ForEach(tok => tokens.Remove(tok.Serial));
                return Answer("success", "Deleted " + unassigned.Count + " unassigned soft-tokens");
            case "getversion":
                return Answer("success", "4.3.9.1");
            default: // getlicense
                return Answer("success", "No license is installed");
        }
    }

    List<Dictionary<string, string>> List(Func<Token, bool> which) =>
        tokens.Values.Where(which).Select(tok => new Dictionary<string, string> { ["tokenSerial"] = tok.Serial, ["tokenName"] = tok.Name }).ToList();
});

app.Run();

// {"result": ..., "details": ...}, details left out when there are none: the client rejects nulls.
// Non-ASCII text goes out as UTF-8, not as \u escapes.
static IResult Answer(string result, object details)
{
    var answer = new Dictionary<string, object> { ["result"] = result };
    if (details != null)
        answer["details"] = details;
    return Results.Json(answer, new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) });
}

class Token
{
    public string Serial, Name, Secret, Owner, Pin;
    public bool Hard, Enabled = true;

    /// <summary>TOTP (RFC 6238: HMAC-SHA1, 6 digits, 30 s, one step either side), after the PIN if one is set.</summary>
    public bool Accepts(string otp)
    {
        string pin = Pin ?? string.Empty;
        if (!otp.StartsWith(pin, StringComparison.Ordinal))
            return false;
        long step = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
        byte[] key = Base32.Decode(Secret), counter = new byte[8];
        for (long s = step - 1; s <= step + 1; s++)
        {
            BinaryPrimitives.WriteInt64BigEndian(counter, s);
            byte[] h = HMACSHA1.HashData(key, counter);
            int o = h[19] & 0xf;
            int code = ((h[o] & 0x7f) << 24 | h[o + 1] << 16 | h[o + 2] << 8 | h[o + 3]) % 1000000;
            if (otp[pin.Length..] == code.ToString("D6"))
                return true;
        }
        return false;
    }
}

static class Base32
{
    const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    public static string Encode(byte[] data)
    {
        var sb = new System.Text.StringBuilder();
        for (int bit = 0; bit < data.Length * 8; bit += 5)
        {
            int v = 0;
            for (int i = 0; i < 5; i++)
                v = v << 1 | (bit + i < data.Length * 8 ? data[(bit + i) / 8] >> (7 - (bit + i) % 8) & 1 : 0);
            sb.Append(Alphabet[v]);
        }
        return sb.ToString();
    }

    public static byte[] Decode(string text)
    {
        var bytes = new List<byte>();
        int buffer = 0, bits = 0;
        foreach (char c in text.TrimEnd('=').ToUpperInvariant())
        {
            buffer = buffer << 5 | Alphabet.IndexOf(c);
            if ((bits += 5) >= 8)
                bytes.Add((byte)(buffer >> (bits -= 8)));
        }
        return bytes.ToArray();
    }
}
