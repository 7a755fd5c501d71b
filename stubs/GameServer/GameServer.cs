// Stand-in for the game's online server (the hosts under *.example that the game names, reached
// through the WWW stand-in at GAME_SERVER): an HTTP server on 127.0.0.1 answering the game's routes
// under /api/swordman/ —
//   setting                          server settings (settings.json) with the server clock's time;
//                                    SetSetting changes a value until the next Start (a new
//                                    version, a notice, or a fixed "Time" in place of the clock)
//   config                           remote configuration (remoteconfig.json)
//   giftcode?code=C                  gift codes (giftcodes.json): a reward once, then "already used"
//                                    (-1); an unknown code is invalid (0); a status 2 code makes
//                                    the player a developer
//   trigger?device=D&key=K           records a trigger the player reached
//   message?device=D                 the player's new mail (mails.json): each mail once; a mail with
//                                    a Trigger only after the player has pushed that trigger
//   userdata/save?device=D&data=J    stores the player's cloud save (UserData JSON)
//   userdata/load?device=D           returns it (empty when none)
//   userdata/clear?device=D          deletes it
// The tables are files beside this one, copied to the output. What the server learns (codes used,
// triggers, mail delivered, cloud saves) is kept in game-server.json in the player's data folder
// (GAME_DATA_DIR), so a gift code serves a player once across runs; the gift code request names no
// player, so "once per player" is once per data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServer
{
    private class State
    {
        public HashSet<string> UsedCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, HashSet<string>> Triggers = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, HashSet<string>> DeliveredMails = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, string> UserData = new Dictionary<string, string>();
    }

    private static readonly object gate = new object();
    private static HttpListener listener;
    private static string baseUrl;
    private static string stateFile;
    private static State state;
    private static JObject settings;
    private static JObject remoteConfig;
    private static JArray giftCodes;
    private static JArray mails;

    /// <summary>Starts the server on the port (0: a free one), points GAME_SERVER at it and returns its base URL.</summary>
    public static string Start(int port = 0)
    {
        Stop();
        string tables = Path.Combine(AppContext.BaseDirectory, "GameServer");
        settings = JObject.Parse(File.ReadAllText(Path.Combine(tables, "settings.json")));
        remoteConfig = JObject.Parse(File.ReadAllText(Path.Combine(tables, "remoteconfig.json")));
        giftCodes = JArray.Parse(File.ReadAllText(Path.Combine(tables, "giftcodes.json")));
        mails = JArray.Parse(File.ReadAllText(Path.Combine(tables, "mails.json")));

        string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (string.IsNullOrEmpty(dataDir))
        {
            dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
        }
        stateFile = Path.Combine(dataDir, "game-server.json");
        state = File.Exists(stateFile) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile)) ?? new State() : new State();

        for (int attempt = 0; ; attempt++)
        {
            int chosen = port != 0 ? port : FreePort();
            HttpListener l = new HttpListener();
            l.Prefixes.Add($"http://127.0.0.1:{chosen}/");
            try
            {
                l.Start();
            }
            catch (HttpListenerException) when (port == 0 && attempt < 5)
            {
                l.Close();
                continue;
            }
            listener = l;
            baseUrl = $"http://127.0.0.1:{chosen}/";
            break;
        }

        HttpListener running = listener;
        Task.Run(() => Serve(running));
        Environment.SetEnvironmentVariable("GAME_SERVER", baseUrl);
        return baseUrl;
    }

    /// <summary>Serves this value under the name in the server settings until the next Start.</summary>
    public static void SetSetting(string name, object value)
    {
        lock (gate)
        {
            settings[name] = JToken.FromObject(value);
        }
    }

    public static void Stop()
    {
        if (listener == null)
        {
            return;
        }
        listener.Close();
        listener = null;
        if (Environment.GetEnvironmentVariable("GAME_SERVER") == baseUrl)
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
        }
        baseUrl = null;
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static async Task Serve(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await l.GetContextAsync().ConfigureAwait(false);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    private static void Handle(HttpListenerContext context)
    {
        int status;
        string body;
        try
        {
            Dictionary<string, string> query = ParseQuery(context.Request.RawUrl);
            string path = context.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            lock (gate)
            {
                (status, body) = Route(path, query);
            }
        }
        catch (Exception e)
        {
            (status, body) = (500, e.Message);
        }
        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is IOException)
        {
            // The game stopped waiting.
        }
    }

    private static Dictionary<string, string> ParseQuery(string rawUrl)
    {
        Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        int mark = rawUrl.IndexOf('?');
        if (mark < 0)
        {
            return query;
        }
        foreach (string pair in rawUrl.Substring(mark + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            string value = eq < 0 ? "" : pair.Substring(eq + 1);
            query[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
        }
        return query;
    }

    private static (int, string) Route(string path, Dictionary<string, string> query)
    {
        const string api = "/api/swordman/";
        if (!path.StartsWith(api))
        {
            return NotFound();
        }
        query.TryGetValue("device", out string device);
        switch (path.Substring(api.Length))
        {
            case "setting":
                JObject setting = (JObject)settings.DeepClone();
                setting["Time"] = setting["Time"] ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return Ok(setting);
            case "config":
                return Ok(remoteConfig);
            case "giftcode":
                return GiftCode(query.TryGetValue("code", out string code) ? code.Trim() : "");
            case "trigger":
                if (string.IsNullOrEmpty(device) || !query.TryGetValue("key", out string key) || string.IsNullOrEmpty(key))
                {
                    return BadRequest();
                }
                Set(state.Triggers, device).Add(key);
                Save();
                return Ok(new JObject { ["Status"] = 1 });
            case "message":
                return string.IsNullOrEmpty(device) ? BadRequest() : Messages(device);
            case "userdata/save":
                if (string.IsNullOrEmpty(device) || !query.TryGetValue("data", out string data) || !IsJsonObject(data))
                {
                    return BadRequest();
                }
                state.UserData[device] = data;
                Save();
                return Ok(new JObject { ["Status"] = 1 });
            case "userdata/load":
                if (string.IsNullOrEmpty(device))
                {
                    return BadRequest();
                }
                return (200, state.UserData.TryGetValue(device, out string saved) ? saved : "");
            case "userdata/clear":
                if (string.IsNullOrEmpty(device))
                {
                    return BadRequest();
                }
                state.UserData.Remove(device);
                Save();
                return Ok(new JObject { ["Status"] = 1 });
            default:
                return NotFound();
        }
    }

    private static (int, string) GiftCode(string code)
    {
        JToken entry = giftCodes.FirstOrDefault(c => string.Equals((string)c["Code"], code, StringComparison.OrdinalIgnoreCase));
        if (entry == null)
        {
            return Ok(new JObject { ["Status"] = 0 });
        }
        int status = (int)entry["Status"];
        if (status != 1)
        {
            return Ok(new JObject { ["Status"] = status });
        }
        if (!state.UsedCodes.Add((string)entry["Code"]))
        {
            return Ok(new JObject { ["Status"] = -1 });
        }
        Save();
        return Ok(new JObject { ["Status"] = 1, ["Data"] = entry["Data"]?.DeepClone() });
    }

    private static (int, string) Messages(string device)
    {
        HashSet<string> delivered = Set(state.DeliveredMails, device);
        HashSet<string> triggers = Set(state.Triggers, device);
        JArray result = new JArray();
        foreach (JObject mail in mails.OfType<JObject>())
        {
            string id = (string)mail["ID"];
            string trigger = (string)mail["Trigger"];
            if (delivered.Contains(id) || (!string.IsNullOrEmpty(trigger) && !triggers.Contains(trigger)))
            {
                continue;
            }
            JObject sent = (JObject)mail.DeepClone();
            sent.Remove("Trigger");
            sent["Time"] = DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            sent["IsClaim"] = false;
            result.Add(sent);
            delivered.Add(id);
        }
        Save();
        return Ok(new JObject { ["Data"] = result });
    }

    private static HashSet<string> Set(Dictionary<string, HashSet<string>> table, string device)
    {
        if (!table.TryGetValue(device, out HashSet<string> set))
        {
            set = new HashSet<string>();
            table[device] = set;
        }
        return set;
    }

    private static bool IsJsonObject(string text)
    {
        try
        {
            return JToken.Parse(text) is JObject;
        }
        catch (JsonReaderException)
        {
            return false;
        }
    }

    private static void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(stateFile));
        File.WriteAllText(stateFile, JsonConvert.SerializeObject(state, Formatting.Indented));
    }

    private static (int, string) Ok(JToken json) => (200, json.ToString(Formatting.None));

    private static (int, string) BadRequest() => (400, "");

    private static (int, string) NotFound() => (404, "");
}
