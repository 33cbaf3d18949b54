/*
 * Checks the main menu scene (index 0) by stepping simulated time with Host.Wait and reading what
 * is drawn through Shown and Count. It covers the staggered fade-in, the three game buttons
 * loading scenes 1 to 3, and the Escape exit popup. The last test reads a short string with
 * TinyXmlReader.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Logo_and_game_buttons_fade_in_one_after_another_with_the_menu_music()
    {
        Host.Load(0);
        Host.Wait(0.6f);
        // At 0.6 s the logo is past half opacity, the first game button is still below half and
        // the last one is fully transparent, so the fades run one after another.
        Assert.True(Shown("img_logo").alpha > 0.5f);
        Assert.True(Shown("[bt_sliding_PT]").alpha < 0.5f);
        Assert.Equal(0f, Shown("[bt_build_PT]").alpha);
        Host.Wait(2f);
        Assert.All(new[] { "img_logo", "[bt_sliding_PT]", "[bt_quiz_PT]", "[bt_build_PT]" }, t => Assert.Equal(1f, Shown(t).alpha));
        Assert.Equal(1, Count("audio: music_main_menu"));
    }

    [Theory]
    [InlineData("[bt_sliding_PT]", 1)]
    [InlineData("[bt_quiz_PT]", 2)]
    [InlineData("[bt_build_PT]", 3)]
    public void A_game_button_sounds_dims_and_loads_its_scene(string button, int scene)
    {
        Host.Load(0);
        Host.Wait(3f);
        ClickOn(button);
        // The click sound plays at once. The scene only changes after the button dims: at 0.3 s it
        // is still scene 0 with alpha between 0.5 and 0.9, and by 0.6 s the target scene is
        // loaded.
        Assert.Equal(1, Count("audio: bt_menu"));
        Host.Wait(0.3f);
        Assert.InRange(Shown(button).alpha, 0.5f, 0.9f);
        Assert.Equal(0, Host.SceneIndex);
        Host.Wait(0.3f);
        Assert.Equal(scene, Host.SceneIndex);
        // The menu music still playing is not restarted by the game's scene.
        Assert.Equal(1, Count("audio: music_main_menu"));
    }

    [Fact]
    public void Escape_asks_to_leave_and_the_answer_counts_only_after_the_fade()
    {
        Host.Load(0);
        Host.Wait(3f);
        Host.Key(KeyCode.Escape);
        Host.Wait(1f);
        Assert.Equal("Deseja sair do Jogo?", Shown("Deseja sair do Jogo?").text);
        // This "no" comes 1 s after Escape, while the popup is still fading in, so it is ignored
        // and the popup stays.
        ClickOn("[bt_popup_no]");
        Host.Wait(0.5f);
        Assert.NotNull(Shown("[bt_popup_no]"));

        Host.Wait(1.5f);
        // At 2.5 s after Escape the same click is accepted and the popup is gone within one frame.
        ClickOn("[bt_popup_no]");
        Host.Frame();
        Assert.Null(Shown("Deseja sair do Jogo?"));
        Host.Wait(2.5f);
        Assert.Equal(1f, Shown("[bt_sliding_PT]").alpha);

        Host.Key(KeyCode.Escape);
        Host.Wait(2.6f);
        ClickOn("[bt_popup_yes]");
        Assert.True(Host.Ended);
    }

    [Fact]
    public void TinyXmlReader_reads_tag_by_tag_and_stops_at_the_named_closing_tag()
    {
        var reader = new TinyXmlReader("<a x='1'>hi</a><b>there</b>");
        var read = new List<string>();
        // Closing tags come back with isOpeningTag false, and only opening tags have their content
        // recorded here.
        while (reader.Read())
            read.Add((reader.isOpeningTag ? "" : "/") + reader.tagName + (reader.isOpeningTag ? "=" + reader.content : ""));
        Assert.Equal(new[] { "a=hi", "/a", "b=there", "/b" }, read);

        reader = new TinyXmlReader("<a x='1'>hi</a><b>there</b>");
        // The first Read("a") returns true; a second call finds no further "a" and returns false,
        // even though "b" remains.
        Assert.True(reader.Read("a"));
        Assert.False(reader.Read("a"));
    }
}
