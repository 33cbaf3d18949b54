/*
 * Tests the sliding puzzle scene: the difficulty menu, a puzzle's loading picture, the shuffled
 * board, moves, the help view, win medals and the exit paths. The board is rebuilt from the drawn
 * Tile_ sprites by their positions, not read from the game's state. A breadth-first search over
 * 3x3 boards finds the clicks that solve an easy puzzle, so win tests go through real moves. The
 * clock is set through the manager's gui_manager to test the medal limits and the display format.
 */
using UnityEngine;
using Xunit;

public class SlidingPuzzleTests : GameTest
{
    static s_controlador_sliding_puzzle Manager => UnityEngine.Object.FindObjectOfType<s_controlador_sliding_puzzle>();

    static void Open_Menu()
    {
        Open_From_Menu("[bt_sliding_PT]");
        Host.Wait(2.1f);
    }

    /// <summary>A puzzle button of the difficulty menu, through its loading, to the board.</summary>
    static void Choose(string button)
    {
        ClickOn(button);
        Host.Wait(2.5f);
    }

    static List<(string name, Rect rect)> Tiles() => Host.Sprites().Where(s => s.name.StartsWith("Tile_")).ToList();

    /// <summary>The board as the tiles show it: the tile in each cell, -1 for the gap.</summary>
    static int[] Board()
    {
        // The board side is level + 2, and it is drawn 800 px square starting at x 240. On 3x3
        // each cell is 266.7 px, so a tile at x 506.7, y 533.3 falls in row 2, column 1, which is
        // cell 7. The number follows the five-character "Tile_" prefix. Cells with no tile keep
        // -1, which marks the gap.
        int n = Manager.level + 2;
        float cell = 800f / n;
        var board = Enumerable.Repeat(-1, n * n).ToArray();
        foreach (var (name, rect) in Tiles())
            board[(int)Math.Round(rect.y / cell) * n + (int)Math.Round((rect.x - 240) / cell)] = int.Parse(name.Substring(5));
        return board;
    }

    static void Click_Tile(int tile)
    {
        Rect r = Tiles().Single(t => t.name == "Tile_" + tile).rect;
        // Clicks the centre of the tile's rectangle.
        Host.Click(r.x + r.width / 2, r.y + r.height / 2);
    }

    /// <summary>The tiles to click, in order, to solve a 3x3 board (breadth-first).</summary>
    static List<int> Solution(int[] start)
    {
        // A state is nine characters, one digit per tile with 'x' for the gap. The goal has tiles
        // 0 to 7 in order and the gap in the last cell.
        string goal = "012345678".Replace('8', 'x'), from = string.Concat(start.Select(t => t < 0 ? 'x' : (char)('0' + t)));
        var previous = new Dictionary<string, (string state, int tile)> { [from] = (null, -1) };
        var queue = new Queue<string>(new[] { from });
        while (!previous.ContainsKey(goal))
        {
            string s = queue.Dequeue();
            int gap = s.IndexOf('x');
            // gap-3 and gap+3 are the cells above and below, and the range check drops them at the
            // edges. Left is only offered outside column 0 and right only outside column 2;
            // otherwise -1 is skipped.
            foreach (int c in new[] { gap - 3, gap + 3, gap % 3 > 0 ? gap - 1 : -1, gap % 3 < 2 ? gap + 1 : -1 })
            {
                if (c < 0 || c > 8) continue;
                char[] next = s.ToCharArray();
                (next[gap], next[c]) = (next[c], next[gap]);
                string n = new string(next);
                // TryAdd keeps the first, and therefore shortest, way to each state and records
                // the tile that moved, which is the one at c before the swap. States already seen
                // are not queued again.
                if (previous.TryAdd(n, (s, s[c] - '0'))) queue.Enqueue(n);
            }
        }
        var moves = new List<int>();
        // Walks back from the goal through the stored predecessors and inserts at the front, so
        // moves come out in play order. The start state's null predecessor ends the walk.
        for (string s = goal; previous[s].state != null; s = previous[s].state) moves.Insert(0, previous[s].tile);
        return moves;
    }

    /// <summary>Solves an easy board, with the clock set to the given time before the last move.</summary>
    static void Solve(float seconds = -1)
    {
        List<int> moves = Solution(Board());
        // Every move but the last is clicked first, so the clock value set here is the one the win
        // is judged with.
        foreach (int tile in moves.Take(moves.Count - 1)) Click_Tile(tile);
        if (seconds >= 0) Manager.gui_manager.counter_clock = seconds;
        Click_Tile(moves.Last());
        Host.Frame();
    }

    [Fact]
    public void Intro_then_the_difficulty_menu_whose_back_button_leaves()
    {
        Open_From_Menu("[bt_sliding_PT]");
        Host.Wait(1f);
        Assert.NotNull(Shown("splash_back"));
        Assert.Null(Shown("Fácil"));
        Host.Wait(1.1f);
        foreach (string text in new[] { "Fácil", "Normal", "Difícil" }.Concat(Enumerable.Range(1, 9).Select(i => "[bt_menu" + i + "]")))
            Assert.NotNull(Shown(text));
        Assert.Equal(1, Count("audio: music_main_menu"));
        ClickOn("[bt_back_game]");
        Host.Wait(0.3f);
        Assert.Equal(0, Host.SceneIndex);
    }

    [Fact]
    public void A_puzzle_shows_its_level_loading_label_then_the_shuffled_board_and_the_running_clock()
    {
        Open_Menu();
        ClickOn("[bt_menu5]");
        Host.Wait(1f);
        Assert.NotNull(Shown("splash_back_icon2"));
        Assert.Empty(Tiles());
        Host.Wait(1.5f);
        Assert.Equal(15, Tiles().Count);
        Assert.Contains(Board().Select((tile, cell) => tile - cell), d => d != 0);
        Assert.Equal("puzzle2", Manager.imagem_puzzle.name);
        Host.Wait(1f);
        Assert.NotNull(Shown("00:01"));
        Assert.Equal(1, Count("audio: music_ingame"));
    }

    [Fact]
    public void A_tile_beside_the_gap_slides_into_it_and_any_other_stays()
    {
        Open_Menu();
        Choose("[bt_menu1]");
        int[] board = Board();
        int gap = Array.IndexOf(board, -1);
        // The first cell more than one step from the gap, counting rows plus columns. Clicking its
        // tile must leave the board unchanged.
        int far = Enumerable.Range(0, 9).First(c => Math.Abs(c / 3 - gap / 3) + Math.Abs(c % 3 - gap % 3) > 1);
        Click_Tile(board[far]);
        Assert.Equal(board, Board());

        // The left neighbour unless the gap is in column 0, otherwise the right one. After the
        // click that tile sits in the gap and its old cell becomes the gap.
        int near = gap % 3 > 0 ? gap - 1 : gap + 1;
        Click_Tile(board[near]);
        Assert.Equal(board[near], Board()[gap]);
        Assert.Equal(-1, Board()[near]);
    }

    [Fact]
    public void Help_shows_the_whole_picture_hides_the_board_and_stops_the_clock()
    {
        Open_Menu();
        Choose("[bt_menu9]");
        ClickOn("[bt_help_game]");
        Host.Frame();
        float stopped = Manager.gui_manager.counter_clock;
        Host.Wait(2f);
        // The clock does not advance during the 2 s of help, and the whole picture covers the
        // board's area at 240, 0, 800 by 800.
        Assert.Equal(stopped, Manager.gui_manager.counter_clock);
        Assert.Equal(new Rect(240, 0, 800, 800).ToString(), RectOf("puzzle3").ToString());
        Assert.Empty(Tiles());

        ClickOn("[bt_back_game]");
        Host.Wait(0.5f);
        Assert.Equal(24, Tiles().Count);
        Assert.True(Manager.gui_manager.counter_clock > stopped);
    }

    [Fact]
    public void Solving_wins_a_medal_then_next_shows_the_picture_and_back_returns_to_the_menu()
    {
        Open_Menu();
        Choose("[bt_menu4]");
        Solve();
        Assert.Equal(1, Count("audio: win"));
        Assert.NotNull(Shown("Parabéns!"));
        // my_medal is 2 for gold, 1 silver, 0 bronze and -1 for none. A solve at real test speed
        // stays well under 60 s, which gives gold.
        Assert.Equal(2, Manager.my_medal);
        Assert.Contains(Host.Shown, d => d.text == "img_medal_G" && d.rect.x == 575 && d.rect.y == 486);

        ClickOn("[bt_next]");
        Host.Wait(1.5f);
        Assert.NotNull(Shown("puzzle2"));
        Assert.Contains(Host.Shown, d => d.kind == "label" && System.Text.RegularExpressions.Regex.IsMatch(d.text, @"^\d\d:\d\d$"));
        ClickOn("[bt_back_game]");
        Host.Wait(0.5f);
        Assert.NotNull(Shown("Fácil"));
        Assert.Equal(1, Count("audio: bt_back"));
    }

    [Fact]
    public void On_a_local_network_back_from_the_picture_waits_for_the_ad_and_a_resume_returns_once()
    {
        Open_Menu();
        Choose("[bt_menu4]");
        Solve();
        ClickOn("[bt_next]");
        Host.Wait(1.5f);
        // On a local network, back from the picture stays in End2 without the back sound. After a
        // pause and resume, the menu returns once with one back sound, and a puzzle chosen then
        // plays normally.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ClickOn("[bt_back_game]");
        Host.Wait(0.5f);
        Assert.Equal(Estado_De_Jogo.End2, Manager.game_state);
        Assert.Equal(0, Count("audio: bt_back"));

        Host.Pause(true);
        Host.Pause(false);
        Host.Wait(0.5f);
        Choose("[bt_menu1]");
        Host.Wait(1f);
        Assert.Equal(Estado_De_Jogo.Playing, Manager.game_state);
        Assert.Equal(1, Count("audio: bt_back"));
    }

    [Fact]
    public void Back_or_Escape_in_play_returns_to_the_menu_and_Escape_there_leaves()
    {
        Open_Menu();
        Choose("[bt_menu1]");
        ClickOn("[bt_back_game]");
        Host.Wait(0.5f);
        Assert.NotNull(Shown("Fácil"));
        Assert.Empty(Tiles());

        Choose("[bt_menu1]");
        Host.Key(KeyCode.Escape);
        Assert.NotNull(Shown("Fácil"));

        Choose("[bt_menu1]");
        Solve();
        Host.Key(KeyCode.Escape);
        Assert.NotNull(Shown("Fácil"));

        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Host.SceneIndex);
    }

    [Theory]
    [InlineData("[bt_menu1]", 3)]
    [InlineData("[bt_menu2]", 4)]
    [InlineData("[bt_menu3]", 5)]
    public void A_shuffled_board_can_be_solved(string button, int n)
    {
        Open_Menu();
        Choose(button);
        int[] board = Board();
        var tiles = board.Where(t => t >= 0).ToList();
        // The solvability rule for a board with the gap finishing bottom right: count the pairs of
        // tiles out of order in reading order. For even n, add the gap's row counted from the
        // bottom. The sum must be even. For example, on 4x4 with the gap in the bottom row, the
        // inversion count alone must be even.
        int inversions = tiles.SelectMany((t, i) => tiles.Skip(i + 1).Where(u => u < t)).Count();
        int gapRowFromBottom = n - 1 - Array.IndexOf(board, -1) / n;
        Assert.Equal(0, (inversions + (n % 2 == 0 ? gapRowFromBottom : 0)) % 2);
    }

    [Fact]
    public void The_medal_follows_the_time_on_each_side_of_each_limit()
    {
        Open_Menu();
        // Easy: gold up to 60 s, silver up to 120 s, bronze up to 180 s.
        var expected = new[] { (59.9f, 2), (60.1f, 1), (119.9f, 1), (120.1f, 0), (179.9f, 0), (180.1f, -1) };
        foreach (var (seconds, medal) in expected)
        {
            Choose("[bt_menu1]");
            Solve(seconds);
            Assert.Equal(medal, Manager.my_medal);
            // Escape after a win returns to the difficulty menu, so the next case can choose a
            // puzzle again.
            Host.Key(KeyCode.Escape);
        }
    }

    [Theory]
    [InlineData(59.9f, "00:59")]
    [InlineData(125.5f, "02:05")]
    [InlineData(600f, "10:00")]
    public void The_clock_shows_minutes_and_seconds(float seconds, string shown)
    {
        Open_Menu();
        Choose("[bt_menu1]");
        ClickOn("[bt_help_game]");
        // Help stops the clock, so the value set here is drawn unchanged on the next frame; unlike
        // the quiz clock, this label has no leading space.
        Manager.gui_manager.counter_clock = seconds;
        Host.Frame();
        Assert.NotNull(Shown(shown));
    }
}
