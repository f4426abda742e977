// Stand-in for the game's servers, not those servers: the game API (player rows and the
// leaderboard) and the promo ad server (game list and placeholder images), on 127.0.0.1.
// Port from GAME_SERVER_PORT (8000); rows in memory, or in the JSON file GAME_SERVER_DB names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
    public class Row
    {
        public string fbId { get; set; }
        public string name { get; set; }
        public string emailId { get; set; }
        public int score { get; set; }
        public string gameData { get; set; }
    }

    static readonly Dictionary<string, Row> rows = new Dictionary<string, Row>();
    static string dbFile;

    public static void Main()
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8000");
        Start(port, Environment.GetEnvironmentVariable("GAME_SERVER_DB"));
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(int port, string file)
    {
        dbFile = file;
        if (!string.IsNullOrEmpty(dbFile) && File.Exists(dbFile))
        {
            foreach (Row row in JsonSerializer.Deserialize<List<Row>>(File.ReadAllText(dbFile)))
                rows[row.fbId] = row;
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                _ = Task.Run(() => Serve(context));
            }
        });
    }

    static void Serve(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        int status = 200;
        byte[] body;
        try
        {
            if (path == "/CasualGamesAPI/GameApiServlet")
            {
                body = Encoding.UTF8.GetBytes(Api(JsonDocument.Parse(context.Request.QueryString["jsonString"]).RootElement));
            }
            else if (path == "/promo_ads/config.json")
            {
                body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "promo.json"));
            }
            else
            {
                body = PromoImage(path);
                if (body == null)
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("not found");
                }
            }
        }
        catch (Exception e)
        {
            status = 400;
            body = Encoding.UTF8.GetBytes(e.Message);
        }
        Console.WriteLine(status + " " + context.Request.RawUrl);
        context.Response.StatusCode = status;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    /// <summary>
    /// Answers getUserData, updateUserData and getLeaderBoard from the rows.
    /// </summary>
    static string Api(JsonElement json)
    {
        string request = json.GetProperty("request").GetString();
        string fbId = json.GetProperty("fbId").GetString();
        lock (rows)
        {
            Row row;
            rows.TryGetValue(fbId, out row);
            switch (request)
            {
                case "getUserData":
                    if (row == null)
                        return Json(new { request, result = "FAILED" });
                    return Json(new { request, result = "SUCCESS", game_data = row.gameData });
                case "updateUserData":
                    rows[fbId] = new Row
                    {
                        fbId = fbId,
                        name = json.GetProperty("name").GetString(),
                        emailId = json.GetProperty("emailId").GetString(),
                        score = json.GetProperty("score").GetInt32(),
                        gameData = json.GetProperty("gameData").GetString()
                    };
                    if (!string.IsNullOrEmpty(dbFile))
                        File.WriteAllText(dbFile, JsonSerializer.Serialize(rows.Values.ToList()));
                    return Json(new { request, result = "SUCCESS" });
                case "getLeaderBoard":
                    List<Row> board = rows.Values.OrderByDescending(r => r.score).ToList();
                    int rank = row == null ? 0 : board.IndexOf(row) + 1;
                    return Json(new
                    {
                        request,
                        myRank = rank.ToString(),
                        leaderData = board.Select(r => new { fb_id = r.fbId, r.name, score = r.score.ToString() })
                    });
                default:
                    throw new ArgumentException("unknown request " + request);
            }
        }
    }

    /// <summary>
    /// A blank PNG for /promo_ads/landscape|portrait/id.jpg when the id is in the game list.
    /// </summary>
    static byte[] PromoImage(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        if (parts.Length != 3 || parts[0] != "promo_ads" || (parts[1] != "landscape" && parts[1] != "portrait") || !parts[2].EndsWith(".jpg"))
            return null;
        string id = parts[2].Substring(0, parts[2].Length - 4);
        JsonElement list = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promo.json"))).RootElement.GetProperty("gamelist");
        if (!list.EnumerateArray().Any(game => game.GetString() == id))
            return null;
        bool landscape = parts[1] == "landscape";
        return new UnityEngine.Texture2D(landscape ? 320 : 180, landscape ? 180 : 320).EncodeToPNG();
    }

    static string Json(object value)
    {
        return JsonSerializer.Serialize(value);
    }
}
