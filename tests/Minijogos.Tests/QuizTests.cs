/*
 * Plays the quiz scene through its splash, level menu, questions and round end. It reads the
 * current question from the s_controlador_qna in the scene, so the right answer or a wrong one can
 * be clicked by its text. The helpers build on each other: Open_Menu waits out the splash,
 * Choose_Level confirms the logged-out warning, Answer clicks an answer and then the matching next
 * button, and Play_Round answers ten questions with the first ones right. Best results and totals
 * are checked through PlayerPrefs and the manager's fields.
 */
using UnityEngine;
using Xunit;

public class QuizTests : GameTest
{
    static s_controlador_qna Manager => UnityEngine.Object.FindObjectOfType<s_controlador_qna>();

    /// <summary>
    /// The entry at pergunta_activa in the current level's list, so it changes each time next is
    /// pressed.
    /// </summary>
    static s_controlador_qna.C_QnA_Nivel.C_QnA_Pergunta Question =>
        Manager.nivel.lista_perguntas[Manager.nivel.pergunta_activa];

    static string Right_Answer => Question.resposta_certa.Replace("\\n", "\n");

    static void Open_Menu()
    {
        Open_From_Menu("[bt_quiz_PT]");
        Host.Wait(2.1f);
    }

    /// <summary>Logged out, a chosen level asks first; OK goes on to it.</summary>
    static void Choose_Level(string level, float wait = 2.5f)
    {
        ClickOn("[bt_menu_difficulty_" + level + "_PT]");
        Host.Wait(0.3f);
        // OK confirms the logged-out warning. The default 2.5 s covers the level's loading picture
        // and reaches the first question; a shorter wait lets a test see that picture.
        ClickOn("[bt_menu_ok]");
        Host.Wait(wait);
    }

    /// <summary>Answers the question on screen and goes on with the next button.</summary>
    static void Answer(bool right)
    {
        // A wrong answer is the first answer whose text differs from the right one. The Frame lets
        // the game mark the answer before the matching next button is clicked.
        ClickOn(right ? Right_Answer : Question.respostas.First(r => r != Right_Answer));
        Host.Frame();
        ClickOn(right ? "[bt_game_next_correct]" : "[bt_game_next_wrong]");
        Host.Wait(0.3f);
    }

    static void Play_Round(string level, int right)
    {
        Choose_Level(level);
        for (int i = 0; i < 10; i++)
            Answer(i < right);
    }

    [Fact]
    public void Splash_for_two_seconds_then_the_level_menu_whose_back_button_leaves()
    {
        Open_From_Menu("[bt_quiz_PT]");
        Host.Wait(1.4f);
        Assert.NotNull(Shown("splash_icon_PT"));
        Assert.Null(Shown("[bt_menu_difficulty_C_PT]"));
        Host.Wait(0.7f);
        foreach (string level in new[] { "C", "B", "A", "S" })
            Assert.NotNull(Shown("[bt_menu_difficulty_" + level + "_PT]"));
        Assert.Equal(1, Count("audio: music_main_menu"));
        ClickOn("[bt_game_back]");
        Host.Wait(0.3f);
        Assert.Equal(0, Host.SceneIndex);
    }

    [Theory]
    [InlineData("C", 3, "Fácil")]
    [InlineData("B", 4, "Normal")]
    [InlineData("A", 5, "Avançado")]
    [InlineData("S", 6, "Difícil")]
    public void A_level_loads_then_asks_its_first_question_with_its_number_of_answers(string level, int answers, string name)
    {
        Open_Menu();
        Choose_Level(level, 1f);
        // Three menu clicks so far: the quiz button on the main menu, the level button and OK.
        Assert.Equal(3, Count("audio: bt_menu"));
        Assert.NotNull(Shown("img_game_nivel_" + level + "_PT"));
        Host.Wait(1.5f);
        Assert.NotNull(Shown(Question.texto));
        // Only answers drawn as buttons are counted, so the per-level count (C 3, B 4, A 5, S 6)
        // is checked on screen.
        Assert.Equal(answers, Question.respostas.Count(r => Shown(r)?.kind == "button"));
        Assert.NotNull(Shown("1"));
        Assert.NotNull(Shown(name));
        // The clock label starts with a space and "00:". A different value one second later shows
        // that it is running.
        string clock = Host.Shown.Single(d => d.text.StartsWith(" 00:")).text;
        Host.Wait(1f);
        Assert.NotNull(Host.Shown.Single(d => d.text.StartsWith(" 00:") && d.text != clock));
        Assert.Equal(1, Count("audio: music_ingame"));
    }

    [Fact]
    public void A_right_answer_is_correct_a_wrong_one_is_wrong_and_next_asks_the_following_question()
    {
        Open_Menu();
        Choose_Level("C");
        ClickOn(Right_Answer);
        Host.Frame();
        Assert.NotNull(Shown("Correto!"));
        Assert.Equal(1, Count("audio: bt_correct"));
        ClickOn("[bt_game_next_correct]");
        Host.Wait(0.3f);
        Assert.NotNull(Shown("2"));

        ClickOn(Question.respostas.First(r => r != Right_Answer));
        Host.Frame();
        Assert.NotNull(Shown("Errado!"));
        Assert.Equal(1, Count("audio: bt_incorrect"));
    }

    [Fact]
    public void A_round_ends_with_its_count_keeps_the_best_and_next_returns_to_the_menu()
    {
        Open_Menu();
        Play_Round("C", 10);
        Assert.Equal(1, Count("audio: win"));
        Assert.NotNull(Shown("10/10"));
        Assert.NotNull(Shown("Parabéns!"));
        // Quiz_total_certas_C keeps the best count for the level, and MiniJogos_PontosTotal holds
        // the shared total. The later 4/10 round leaves the best at 10.
        Assert.Equal(10, PlayerPrefs.GetInt("Quiz_total_certas_C"));
        Assert.Equal(10, PlayerPrefs.GetInt("MiniJogos_PontosTotal"));

        int nexts = Count("audio: bt_next");
        ClickOn("[bt_game_next_correct]");
        Host.Wait(0.5f);
        Assert.NotNull(Shown("[bt_menu_difficulty_C_PT]"));
        Assert.Equal(nexts + 1, Count("audio: bt_next"));

        Play_Round("C", 4);
        Assert.NotNull(Shown("4/10"));
        Assert.NotNull(Shown("Joga outra vez!"));
        Assert.Equal(10, PlayerPrefs.GetInt("Quiz_total_certas_C"));
    }

    [Fact]
    public void Back_or_Escape_in_play_returns_to_the_menu_and_Escape_there_leaves()
    {
        Open_Menu();
        Choose_Level("B");
        ClickOn("[bt_game_back]");
        Host.Wait(0.3f);
        Assert.NotNull(Shown("[bt_menu_difficulty_B_PT]"));

        Choose_Level("B");
        Host.Key(KeyCode.Escape);
        // The first Escape during play returns to the level menu; a second Escape there leaves to
        // scene 0.
        Assert.NotNull(Shown("[bt_menu_difficulty_B_PT]"));
        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Host.SceneIndex);
    }

    [Fact]
    public void An_answer_with_a_line_break_counts_as_right()
    {
        Open_Menu();
        Choose_Level("S");
        // Wrong answers move on until a question whose right answer holds a line break.
        while (!Right_Answer.Contains('\n'))
            Answer(false);
        ClickOn(Right_Answer);
        Host.Frame();
        Assert.NotNull(Shown("Correto!"));
    }

    [Fact]
    public void The_time_score_is_clamped_and_a_level_done_10_of_10_pays_no_points_again()
    {
        Open_Menu();
        // A round with no right answers gives a total_pontos of 0. A 10/10 round gives 100 and
        // brings the shared total to 30. Repeating 10/10 on the same level leaves it at 30.
        Play_Round("A", 0);
        Assert.Equal(0, Manager.total_pontos);
        ClickOn("[bt_game_next_correct]");
        Host.Wait(0.5f);

        Play_Round("A", 10);
        Assert.Equal(100, Manager.total_pontos);
        Assert.Equal(30, PlayerPrefs.GetInt("MiniJogos_PontosTotal"));
        ClickOn("[bt_game_next_correct]");
        Host.Wait(0.5f);

        Play_Round("A", 10);
        Assert.Equal(30, PlayerPrefs.GetInt("MiniJogos_PontosTotal"));
    }

    [Theory]
    [InlineData(59.9f, " 00:59")]
    [InlineData(125.5f, " 02:05")]
    [InlineData(600f, " 10:00")]
    public void The_clock_shows_minutes_and_seconds(float seconds, string shown)
    {
        Open_Menu();
        Choose_Level("C");
        Host.Wait(1f);
        // The clock is set directly. The label drops the fraction: 125.5 s is 2 min 5 s and shows
        // " 02:05", and 600 s shows " 10:00".
        Manager.gui_manager.counter_clock = seconds;
        Host.Frame();
        Assert.NotNull(Shown(shown));
    }
}
