/*
 * Runs the quiz scene against a QuizServer that the constructor starts on a free loopback port.
 * HttpClient's default proxy points at that server, so the game's requests keep their own
 * addresses but reach this machine. Each test starts on the quiz level menu. Tests log in through
 * the on-screen fields, add users and scores with direct form posts, and read the game's state
 * through the s_controlador_qna found in the scene. Dispose stops the server, and one test stops
 * it early so a login fails.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The quiz's online part, against the quiz server stand-in started here on a free port.</summary>
public class OnlineTests : GameTest, IDisposable
{
    readonly QuizServer server;
    readonly int port;

    /// <summary>
    /// Looked up on every access rather than cached, so it always refers to the object in the scene
    /// currently loaded.
    /// </summary>
    static s_controlador_qna Manager => UnityEngine.Object.FindObjectOfType<s_controlador_qna>();

    static int Free_Port()
    {
        // Binding port 0 lets the system pick an unused port. The listener is stopped at once so
        // QuizServer can bind the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public OnlineTests()
    {
        port = Free_Port();
        server = new QuizServer(port);
        // Serve is started without awaiting, so it keeps answering while the test drives the game.
        _ = server.Serve();
        // The game's own URLs stay; its requests go through this machine's server.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        Open_From_Menu("[bt_quiz_PT]");
        // 2.1 s covers the quiz splash, so the level menu is showing before any test body runs.
        Host.Wait(2.1f);
    }

    public void Dispose() => server.Stop();

    static void Log_In(string name, string email)
    {
        ClickOn("[bt_login]");
        // Fixed screen points select the name field and then the email field before typing into
        // each; the Frame after OK gives the game one frame to act on the submission.
        Host.Click(769, 322);
        Host.Type(name);
        Host.Click(769, 398);
        Host.Type(email);
        ClickOn("[bt_menu_ok]");
        Host.Frame();
    }

    static void Post(string page, string form)
    {
        // Posts form-encoded data through the same default proxy, so a test can seed users and
        // scores without the UI. A non-success status throws.
        using var client = new HttpClient();
        client.PostAsync("http://www.quizserver.example/quiz/" + page,
            new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void Logging_in_keeps_the_servers_id_and_an_empty_name_sends_nothing()
    {
        // With an empty name, userID stays -1 and no "erro" appears in the log.
        Log_In("", "");
        Assert.Equal(-1, Manager.userID);
        Assert.DoesNotContain("erro", Host.Log);

        Log_In("Ana", "ana@example.com");
        Assert.True(Manager.userID > 0);
        Assert.Equal("Ana", Manager.username);
        Assert.Equal("ana@example.com", Manager.email);
    }

    [Fact]
    public void The_score_button_lists_the_five_best_from_the_server()
    {
        // Six players score 10 to 60. Only the five best, P6 down to P2, are expected, so P1 with
        // 10 is left out.
        for (int i = 1; i <= 6; i++)
        {
            Post("set_quiz_user.php", "username=P" + i + "&email=p@example.com");
            Post("set_quiz_score.php", "username=P" + i + "&quiz=MiniJogos&score=" + i * 10);
        }
        ClickOn("[bt_score]");
        Host.Wait(0.1f);
        // Labels drawn at x 397 form the name column of the score table.
        var rows = Host.Shown.Where(d => d.kind == "label" && d.rect.x == 397).Select(d => d.text).ToList();
        Assert.Equal(new[] { "P6", "P5", "P4", "P3", "P2" }, rows);
        Assert.NotNull(Shown("60"));
        ClickOn("[bt_menu_ok]");
        Host.Frame();
        Assert.Null(Shown("Pontos"));
    }

    [Fact]
    public void A_level_chosen_logged_out_warns_cancel_stays_and_ok_starts_it()
    {
        ClickOn("[bt_menu_difficulty_B_PT]");
        Host.Wait(0.3f);
        Assert.NotNull(Shown("Não fez login.\r\nA sua pontuação não será registada."));
        ClickOn("[bt_menu_cancel]");
        Host.Wait(3f);
        Assert.NotNull(Shown("[bt_menu_difficulty_B_PT]"));
        Assert.Null(Shown("Não fez login.\r\nA sua pontuação não será registada."));

        ClickOn("[bt_menu_difficulty_B_PT]");
        Host.Wait(0.3f);
        ClickOn("[bt_menu_ok]");
        Host.Wait(2.5f);
        // A level B question comes with four answers.
        Assert.Equal(4, Manager.nivel.lista_perguntas[0].respostas.Count);
        Assert.NotNull(Shown("Normal"));
    }

    [Fact]
    public void A_round_played_logged_in_is_saved_and_listed_in_the_final_scores()
    {
        Log_In("Ana", "ana@example.com");
        ClickOn("[bt_menu_difficulty_C_PT]");
        Host.Wait(2.8f);
        for (int i = 0; i < 10; i++)
        {
            var question = Manager.nivel.lista_perguntas[Manager.nivel.pergunta_activa];
            // resposta_certa stores line breaks as a backslash followed by n; replacing them
            // matches the text on the answer button.
            ClickOn(question.resposta_certa.Replace("\\n", "\n"));
            Host.Frame();
            ClickOn("[bt_game_next_correct]");
            Host.Wait(0.3f);
        }
        Host.Wait(0.3f);
        // Ten right answers give 100, and the saved entry appears in highscores as name;score
        // before the last next shows the End state.
        Assert.Contains("Ana;100", Manager.highscores);
        ClickOn("[bt_game_next_correct]");
        Host.Wait(0.3f);
        Assert.Equal(Estado_de_Jogo_QnA.End, Manager.game_state);
        Assert.NotNull(Shown("Ana"));
        Assert.NotNull(Shown("100"));
        ClickOn("[bt_menu_ok]");
        Host.Wait(0.3f);
        Assert.Null(Shown("Ana"));
        Assert.Equal("button", Shown("[bt_menu_difficulty_C_PT]").kind);
    }

    [Fact]
    public void With_no_server_to_reach_a_login_leaves_the_player_logged_out()
    {
        // With the server stopped, the login leaves userID at -1 and the name empty, and the level
        // menu stays usable.
        server.Stop();
        Log_In("Ana", "ana@example.com");
        Assert.Equal(-1, Manager.userID);
        Assert.Equal(string.Empty, Manager.username);
        Assert.Equal("button", Shown("[bt_menu_difficulty_C_PT]").kind);
    }
}
