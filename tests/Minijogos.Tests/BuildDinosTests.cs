/*
 * Plays the puzzle mini-game end to end through the host. Each test opens it from the main menu,
 * or loads its scene directly, then clicks, drags and presses keys. It then checks the scene
 * index, the GUI controls drawn in the last frame, the sprites on screen, the logged sounds and
 * the S_Piece fields final_pos and moveable. Pieces are found by "_piece" in the sprite name. The
 * piece the slider offers is found by the height of its centre, so the helpers depend on the
 * board's layout at the default 1280 by 800 screen. Waits are run as whole frames, so each one
 * must outlast the delay or animation before the next check.
 */
using UnityEngine;
using Xunit;

public class BuildDinosTests : GameTest
{
    /// <summary>
    /// The screen y, from the top, of the centre of the slider's top slot. The next slot down is
    /// 250 px lower (see the second test on taking pieces).
    /// </summary>
    const float SlotCentre = 400f;

    /// <summary>From the main menu to the first puzzle's board.</summary>
    static void Open_Board()
    {
        Open_From_Menu("[bt_build_PT]");
        // 2.1 s (63 frames) outlasts the splash, which the first test shows is gone after 2 s.
        Host.Wait(2.1f);
        ClickOn("Estrada Desordenada");
        // The loading image is still up 1 s after the choice and gone by 2.5 s, so the pieces are
        // on the board after this wait.
        Host.Wait(2.5f);
    }

    static List<(string name, Rect rect)> Pieces() => Host.Sprites().Where(s => s.name.Contains("_piece")).ToList();

    /// <summary>The piece in the slider's top slot: the one that can be taken.</summary>
    static (string name, Rect rect) Selected() => Pieces().Single(p => Math.Abs(p.rect.y + p.rect.height / 2 - SlotCentre) < 1);

    static void Drag_To_Its_Place((string name, Rect rect) piece)
    {
        Vector2 place = GameObject.Find(piece.name).GetComponent<S_Piece>().final_pos;
        // Grabs the piece at its centre and lets go on final_pos, which the tests read as a screen
        // point from the top-left. The default 10 steps make the drag 12 frames.
        Host.Drag(piece.rect.x + piece.rect.width / 2, piece.rect.y + piece.rect.height / 2, place.x, place.y);
        // Gives the slider time to close up before the next Selected.
        Host.Wait(0.5f);
    }

    [Fact]
    public void Splash_then_the_puzzle_menu_with_its_eight_puzzles()
    {
        Open_From_Menu("[bt_build_PT]");
        Assert.Equal(3, Host.SceneIndex);
        // Shown holds only the last frame's draws, so one frame is needed after the load before
        // the splash can be seen.
        Host.Frame();
        Assert.NotNull(Shown("splash_back2"));
        Assert.Null(Shown("Oficina"));
        Host.Wait(2f);
        foreach (string name in new[] { "Estrada Desordenada", "Alfândega", "Lars", "Rancho", "Preso", "Praça", "Supernovas", "Oficina", "[bt_back]" })
            Assert.Equal("button", Shown(name).kind);
        Assert.Equal(1, Count("audio: music_main_menu"));
    }

    [Fact]
    public void Choosing_a_puzzle_shows_its_loading_image_then_its_shuffled_pieces()
    {
        Open_From_Menu("[bt_build_PT]");
        Host.Wait(2.1f);
        ClickOn("Lars");
        // bt_menu is now logged twice: this click adds one to the one already in the log.
        Assert.Equal(1, Count("audio: bt_menu") - 1);
        Host.Wait(1f);
        Assert.NotNull(Shown("img_loading_game2"));
        Assert.Empty(Pieces());
        Host.Wait(1.5f);
        Assert.Null(Shown("img_loading_game2"));
        Assert.Equal(3, Pieces().Count);
        Assert.All(Pieces(), p => Assert.StartsWith("lars_piece", p.name));
        Assert.Equal(1, Count("audio: music_ingame"));
        Assert.True(GameObject.Find(Selected().name).GetComponent<S_Piece>().moveable);
    }

    [Fact]
    public void A_swipe_of_100_px_moves_the_selection_and_stops_at_either_end()
    {
        Open_Board();
        string first = Selected().name;
        // A 60 px upward drag keeps the selection but still plays the swipe sound. The 160 px drag
        // below moves it on.
        Host.Drag(1120, 560, 1120, 500);
        Assert.Equal(first, Selected().name);
        Assert.Equal(1, Count("audio: swipe"));

        Host.Drag(1120, 560, 1120, 400);
        Host.Wait(0.5f);
        string second = Selected().name;
        Assert.NotEqual(first, second);
        Assert.True(GameObject.Find(second).GetComponent<S_Piece>().moveable);
        Assert.False(GameObject.Find(first).GetComponent<S_Piece>().moveable);

        // With three pieces, the second upward swipe reaches the last one, and the next swipe
        // leaves it there.
        Host.Drag(1120, 560, 1120, 400);
        Host.Wait(0.5f);
        string last = Selected().name;
        Host.Drag(1120, 560, 1120, 400);
        Host.Wait(0.5f);
        Assert.Equal(last, Selected().name);

        // 150 px downward swipes: two bring the first piece back, and the third stays put at that
        // end.
        for (int i = 0; i < 3; i++) { Host.Drag(1120, 250, 1120, 400); Host.Wait(0.5f); }
        Assert.Equal(first, Selected().name);
    }

    [Fact]
    public void Only_the_selected_piece_can_be_taken_and_one_let_go_away_from_its_place_returns_to_the_end()
    {
        Open_Board();
        // The second slot's centre is at 400 + 250 = 650.
        var second = Pieces().Single(p => Math.Abs(p.rect.y + p.rect.height / 2 - (SlotCentre + 250)) < 1);
        Host.Drag(second.rect.x + 40, second.rect.y + 40, 300, 250);
        Host.Wait(0.5f);
        // The second piece can't be taken, so it is still within 1 px of where it was.
        Assert.InRange(Pieces().Single(p => p.name == second.name).rect.y - second.rect.y, -1, 1);

        var first = Selected();
        Host.Drag(first.rect.x + 40, first.rect.y + 40, 700, 700);
        Host.Wait(0.5f);
        Assert.Equal(second.name, Selected().name);
        // The second piece has moved up into the top slot, and the first has gone to the old
        // second slot plus 250 px, which is the third and last slot.
        Assert.InRange(Pieces().Single(p => p.name == first.name).rect.y - (second.rect.y + 250), -1, 1);
        // Only the first piece was taken and let go, so the drop sound is logged once.
        Assert.Equal(1, Count("audio: bt_drop_piece"));
    }

    [Fact]
    public void A_piece_let_go_near_its_place_stays_there_and_the_slider_closes_up()
    {
        Open_Board();
        var piece = Selected();
        Drag_To_Its_Place(piece);
        Assert.Equal(1, Count("audio: bt_correct"));
        Rect placed = Pieces().Single(p => p.name == piece.name).rect;
        Vector2 place = GameObject.Find(piece.name).GetComponent<S_Piece>().final_pos;
        Assert.InRange(placed.x + placed.width / 2 - place.x, -1, 1);
        Assert.InRange(placed.y + placed.height / 2 - place.y, -1, 1);
        Assert.False(GameObject.Find(piece.name).GetComponent<S_Piece>().moveable);
        Assert.True(GameObject.Find(Selected().name).GetComponent<S_Piece>().moveable);
    }

    [Fact]
    public void The_last_piece_wins_shows_the_picture_then_congratulates_and_next_returns_to_the_menu()
    {
        Open_Board();
        Drag_To_Its_Place(Selected());
        Drag_To_Its_Place(Selected());
        Assert.Equal(0, Count("audio: win"));
        Drag_To_Its_Place(Selected());
        Assert.Equal(1, Count("audio: win"));
        Assert.Contains(Host.Sprites(), s => s.name == "Completed");
        Assert.Null(Shown("Parabéns!"));
        // The congratulation appears only after about a second (33 frames here).
        Host.Wait(1.1f);
        Assert.NotNull(Shown("Parabéns!"));

        ClickOn("[bt_next]");
        Host.Wait(1f);
        Assert.Equal(1, Count("audio: bt_next"));
        Assert.NotNull(Shown("Estrada Desordenada"));
        Assert.Equal(504, RectOf("Alfândega").y);
        Assert.Empty(Pieces());
        Assert.DoesNotContain(Host.Sprites(), s => s.name == "Completed");
    }

    [Fact]
    public void On_a_wider_screen_the_slider_and_its_pieces_line_up_with_the_GUI()
    {
        Screen.width = 1920;
        Screen.height = 1080;
        Open_Board();
        // The GUI draws layout point p at aspectCorrect + 1.35 p: the back button's corner is (78, 672).
        Rect back = RectOf("[bt_back]");
        Rect band = Host.Sprites().Single(s => s.name == "Slider_GUI").rect;
        // 1.35 × (849 − 78) = 1040.85, so the band's left edge is 1050.85 px right of the back
        // button's corner, within half a pixel.
        Assert.Equal(back.x + 1.35f * (849 - 78) + 10, band.x, 0.5);
        Assert.Equal(back.y + 1.35f * (-90 - 672), band.y, 0.5);
        Rect piece = Pieces()[0].rect;
        // 1.35 × (1250 − 78 − 112.5) = 1430.325, less 15, puts the first piece's centre 1415.325
        // px right of the back button's corner.
        Assert.Equal(back.x + 1.35f * (1250 - 78 - 112.5f) - 15, piece.x + piece.width / 2, 0.5);
    }

    [Fact]
    public void Back_and_Escape_return_to_the_puzzle_menu_and_from_it_to_the_main_menu()
    {
        Open_Board();
        ClickOn("[bt_back]");
        Host.Wait(0.5f);
        Assert.NotNull(Shown("Oficina"));
        Assert.Empty(Pieces());

        ClickOn("Oficina");
        Host.Wait(2.5f);
        // On a board, Escape returns to the puzzle menu, just as the back button does.
        Host.Key(KeyCode.Escape);
        Assert.NotNull(Shown("Oficina"));

        ClickOn("[bt_back]");
        Host.Wait(0.5f);
        Assert.Equal(0, Host.SceneIndex);

        Open_From_Menu("[bt_build_PT]");
        Host.Wait(2.1f);
        Host.Key(KeyCode.Escape);
        Assert.Equal(0, Host.SceneIndex);
    }

    [Fact]
    public void Layout_aid_builds_a_sprite_for_each_piece_and_the_backdrop_and_logs_where_one_is_dragged()
    {
        // Loads scene 4 straight away, without the menu. The one frame lets its scripts start
        // before the sprites are read.
        Host.Load(4);
        Host.Frame();
        var aids = Host.Sprites().Where(s => s.name.StartsWith("estrada_piece") || s.name == "img_background").ToList();
        // The three estrada pieces and the backdrop.
        Assert.Equal(4, aids.Count);
        Assert.Equal(200, aids[0].rect.width, 1);

        Host.Drag(640, 400, 300, 250);
        // The log line names the dragged piece and the screen point where it was let go.
        Assert.Contains("estrada_piece0 300 250", Host.Log);
    }
}
