// Stand-in for the quiz server that s_controlador_qna posts to: the four endpoints the game calls,
// with users and scores in memory, listening on this machine. The game reaches it through HTTP_PROXY.
using System.Net;
using System.Text;
using System.Web;

public class QuizServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, int> users = new Dictionary<string, int>();
    // Best score of each user, by quiz.
    readonly Dictionary<string, Dictionary<string, int>> scores = new Dictionary<string, Dictionary<string, int>>();
    static readonly string[] difficulties = { "Basico", "Elementar", "Avancado", "Pro" };

    public static void Main(string[] args)
    {
        var server = new QuizServer(int.Parse(args[0]));
        Console.WriteLine("quiz server on port " + args[0]);
        server.Serve().Wait();
    }

    /// <summary>A wildcard host, so that requests sent through a proxy are taken too.</summary>
    public QuizServer(int port)
    {
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
    }

    public void Stop() => listener.Close();

    public async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string reply;
            lock (users) reply = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body));
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    string Answer(string path, System.Collections.Specialized.NameValueCollection form)
    {
        switch (Path.GetFileName(path))
        {
            case "set_quiz_user.php":
                string name = form["username"]?.Trim();
                if (string.IsNullOrEmpty(name)) return "erro";
                if (!users.ContainsKey(name)) users[name] = users.Count + 1;
                return users[name].ToString();
            case "set_quiz_score.php":
                if (!users.ContainsKey(form["username"] ?? "") || !int.TryParse(form["score"], out int score) || form["quiz"] == null) return "erro";
                if (!scores.TryGetValue(form["quiz"], out var table)) scores[form["quiz"]] = table = new Dictionary<string, int>();
                table[form["username"]] = Math.Max(score, table.GetValueOrDefault(form["username"], int.MinValue));
                return "ok";
            case "get_quiz_scores.php":
                if (!int.TryParse(form["numero"], out int count) || form["quiz"] == null) return "erro";
                return string.Join("#", scores.GetValueOrDefault(form["quiz"], new Dictionary<string, int>())
                    .OrderByDescending(s => s.Value).Take(count).Select(s => s.Key + ";" + s.Value));
            case "get_quiz_score_variables.php":
                int level = Array.IndexOf(difficulties, form["dificuldade"]);
                return level < 0 ? "erro" : "10#" + (level + 1);
            default:
                return "erro";
        }
    }
}
