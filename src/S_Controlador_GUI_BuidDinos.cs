/*
 * Draws the whole IMGUI front end of a puzzle minigame and runs its button animations, choosing
 * what to draw from the game_state held by the shared manager. Awake swaps in localized textures
 * from the languageChanged preference before Start sizes rects from them. Start then builds the
 * LeanTween rects and fades the splash rects. In the Start state, each of eight buttons tweens
 * and, when the tween completes, asks the manager to load its puzzle. In the End state, the
 * results pop-up's next button counts presses in the "ad" preference and returns to the menu
 * either at once or after a delay. The manager, the background parent, and every texture and style
 * read in Start must exist before OnGUI runs.
 */
using UnityEngine;
using System.Collections;

public class S_Controlador_GUI_BuidDinos : MonoBehaviour
{
	/// <summary>
	/// Several of these textures and styles are read for their width and height in Start, so an
	/// unassigned one throws there.
	/// </summary>
	public Texture2D slider;
	public Texture2D slider_select;
	public Texture2D logo;
	public Texture2D frame;
	public Texture2D black;
	public Texture2D pop_up_background;
	public Texture2D pop_up_icon;
	public Texture2D pop_up_icon_PT;
	public Texture2D pop_up_icon_ES;
	public Texture2D pop_up_background_no_shadow;
	public Texture2D splash_back1;
	public Texture2D splash_back2;
	public Texture2D splash_valtabex_logo;
	public Texture2D splash_icon;
	public Texture2D img_loading_game1;
	public Texture2D img_loading_game2;
	public Texture2D img_loading_game3;
	public Texture2D img_loading_game_pieces;
	public Texture2D img_loading_game_pieces_PT;
	public Texture2D img_loading_game_pieces_ES;

	public GUIStyle lb_pop_up_congrats;

	public GUIStyle bt_back;
	public GUIStyle bt_next;
	public GUIStyle bt_puzzle1;
	public GUIStyle bt_puzzle2;
	public GUIStyle bt_puzzle3;
	public GUIStyle bt_puzzle4;
	public GUIStyle bt_puzzle5;
	public GUIStyle bt_puzzle6;
	public GUIStyle bt_puzzle7;
	public GUIStyle bt_puzzle8;

	public GUIStyle lb_puzzle_title;

	public int congrats_size = 30;
	public int warning_size = 20;
	public int points_size = 20;

	/// <summary>
	/// Index of the chosen puzzle, 0 to 7 once a menu button is pressed. It stays -1 until then,
	/// which the loading switch in OnGUI treats like any unlisted value and draws no preview for.
	/// </summary>
	public int selected_puzzle = -1;

	public Color colortest = new Color(152f / 255, 203f / 255, 51f / 255, 1);

	public Texture2D kimboy;

	/// <summary>
	/// Icon of the chosen puzzle, set together with selected_puzzle on each menu press.
	/// </summary>
	private Texture2D selectedIcon;

	/// <summary>
	/// backRect is shared by the back button of the menu and of the game screen, so a tween started
	/// on one screen carries over until Reset_Menu_Buttons rebuilds it.
	/// </summary>
	private LTRect backRect;
	private LTRect resetRect;

	/// <summary>
	/// Rects of the splash drawn in the Loading_Menu state; Start creates them at alpha 0 and
	/// tweens them.
	/// </summary>
	private LTRect loading_menu_back1_Rect;
	private LTRect loading_menu_back2_Rect;
	private LTRect loading_menu_valtabex_logo_Rect;
	private LTRect loading_menu_icon_Rect;

	/// <summary>
	/// Rects of the per-puzzle loading screen; Animate_Loading makes them opaque and then fades
	/// them out.
	/// </summary>
	private LTRect loading_game_back_Rect;
	private LTRect loading_game_label_Rect;
	private LTRect loading_game_icon_Rect;

	private LTRect menu_logo_Rect;
	private LTRect menu_valtabex_logo_Rect;
	/// <summary>
	/// Each menu button rect takes its size from the normal background texture of its style, so
	/// resizing that texture resizes the button.
	/// </summary>
	private LTRect menu_bt1_Rect;
	private LTRect menu_bt1_icon_Rect;
	public Texture2D icon1;

	private LTRect menu_bt2_Rect;
	private LTRect menu_bt2_icon_Rect;
	public Texture2D icon2;

	private LTRect menu_bt3_Rect;
	private LTRect menu_bt3_icon_Rect;
	public Texture2D icon3;

	private LTRect menu_bt4_Rect;
	private LTRect menu_bt4_icon_Rect;
	public Texture2D icon4;

	private LTRect menu_bt5_Rect;
	private LTRect menu_bt5_icon_Rect;
	public Texture2D icon5;

	private LTRect menu_bt6_Rect;
	private LTRect menu_bt6_icon_Rect;
	public Texture2D icon6;

	private LTRect menu_bt7_Rect;
	private LTRect menu_bt7_icon_Rect;
	public Texture2D icon7;

	private LTRect menu_bt8_Rect;
	private LTRect menu_bt8_icon_Rect;
	public Texture2D icon8;

	/// <summary>
	/// True while the next button's delayed return is pending. Both waitForAd and
	/// OnApplicationPause clear it, and whichever runs first performs the return.
	/// </summary>
	private bool adShowing = false;

	/// <summary>
	/// Next button of the results pop-up; pressing it shrinks it, and only Reset_Menu_Buttons
	/// restores it.
	/// </summary>
	private LTRect game_bt_next;

	public Texture2D game_back_planet1;
	public Texture2D game_back_planet2;
	public Texture2D game_back_planet3;

	private LTRect menu_bt_no_Rect;
	private LTRect menu_bt_yes_Rect;

	public GameObject back_tile_prefab;
	/// <summary>
	/// Empty object created in Start. OnGUI only changes its z position per state, so it must exist
	/// before the Loading_Playing or Playing state is drawn.
	/// </summary>
	private GameObject background_Parent;

	/// <summary>
	/// Set by a menu or next press so that further presses are ignored while the tween or return is
	/// under way; Reset_Menu_Buttons clears it.
	/// </summary>
	private bool buttonFlag;

	public Texture2D pop_up_background_shadow;

	public Color color_back;

	/// <summary>
	/// Localized title of the last puzzle chosen, copied from the string its button was drawn with.
	/// </summary>
	private string puzzle_name;

	/// <summary>
	/// Holds game_state, which picks what OnGUI draws, and receives every state switch and button
	/// sound issued here.
	/// </summary>
	public S_Controlador_BuildDinos manager;

	/// <summary>
	/// Rotation in degrees of the spinning shadow in the End pop-up, advanced by Animate_Victory.
	/// </summary>
	float animRot;
	LTRect end_shadow_Rect;


	/// <summary>
	/// Runs before Start, which matters because Start sizes loading_menu_icon_Rect and
	/// loading_game_label_Rect from splash_icon; swapping here makes those rects match the
	/// localized texture. Value 1 picks the _PT textures, 2 the _ES ones, and anything else keeps
	/// the defaults.
	/// </summary>
	void Awake ()
	{
		if (PlayerPrefs.GetInt ("languageChanged") == 1) {
			img_loading_game_pieces = img_loading_game_pieces_PT;
			// The chained assignment gives pop_up_icon, logo and splash_icon the same texture.
			pop_up_icon = logo = splash_icon = pop_up_icon_PT;
		}
		else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
			img_loading_game_pieces = img_loading_game_pieces_ES;
			pop_up_icon = logo = splash_icon = pop_up_icon_ES;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// All coordinates are in the design space that OnGUI's matrix scales by ratioScale and
		// offsets by aspectCorrect, not in screen pixels.
		backRect = new LTRect (78f, 672f, 128f, 128f);
		resetRect = new LTRect (223f, 666f, 100f, 100f);

		loading_menu_back1_Rect = new LTRect (1000f, 600f, 168f, 168f);
		loading_menu_back2_Rect = new LTRect (1090f, 614f, 171f, 171f);
		loading_menu_valtabex_logo_Rect = new LTRect (1000f, 7f, 282f, 140f);
		loading_menu_icon_Rect = new LTRect (125f, 0f, splash_icon.width, splash_icon.height);

		loading_game_back_Rect = new LTRect (259f, 116f, splash_back1.width, splash_back1.height);
		// Centres the label on (640, 400); for example, a 200 by 100 icon would start at (540,
		// 350).
		loading_game_label_Rect = new LTRect (640f - splash_icon.width / 2f, 400f - splash_icon.height / 2f, splash_icon.width, splash_icon.height);
		loading_game_icon_Rect = new LTRect (382f, 196f, img_loading_game1.width, img_loading_game1.height);

		menu_logo_Rect = new LTRect (256f, 0f, 723f, 364f);
		menu_valtabex_logo_Rect = new LTRect (1000f, 7f, 282f, 140f);

		// These eight rects form two rows (y 397 and 504) of four columns. Reset_Menu_Buttons
		// repeats the same values, so a change here must be made there too.
		menu_bt1_Rect = new LTRect (69f, 397f, bt_puzzle1.normal.background.width, bt_puzzle1.normal.background.height);
		menu_bt2_Rect = new LTRect (69f, 504f, bt_puzzle2.normal.background.width, bt_puzzle2.normal.background.height);
		menu_bt3_Rect = new LTRect (374f, 397f, bt_puzzle3.normal.background.width, bt_puzzle3.normal.background.height);
		menu_bt4_Rect = new LTRect (374f, 504f, bt_puzzle4.normal.background.width, bt_puzzle4.normal.background.height);
		menu_bt5_Rect = new LTRect (683f, 397f, bt_puzzle5.normal.background.width, bt_puzzle5.normal.background.height);
		menu_bt6_Rect = new LTRect (683f, 504f, bt_puzzle6.normal.background.width, bt_puzzle6.normal.background.height);
		menu_bt7_Rect = new LTRect (990f, 397f, bt_puzzle7.normal.background.width, bt_puzzle7.normal.background.height);
		menu_bt8_Rect = new LTRect (990f, 504f, bt_puzzle8.normal.background.width, bt_puzzle8.normal.background.height);

		game_bt_next = new LTRect (854f, 468f, 256, 256);
		end_shadow_Rect = new LTRect (-286f, -526f, pop_up_background_shadow.width, pop_up_background_shadow.height);

		// Starting at alpha 0 lets the following tweens raise the splash rects from fully
		// transparent.
		loading_menu_back1_Rect.alpha = 0f;
		loading_menu_back2_Rect.alpha = 0f;
		loading_menu_valtabex_logo_Rect.alpha = 0f;
		loading_menu_icon_Rect.alpha = 0f;

		// Each rect goes from 0 to 1 over the first half second. The second set of tweens, delayed
		// 1.5 s, takes it back to 0, so both fades end after 2 s.
		LeanTween.alpha (loading_menu_back1_Rect, 1f, 0.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_back2_Rect, 1f, 0.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_valtabex_logo_Rect, 1f, 0.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_icon_Rect, 1f, 0.5f).setEase (LeanTweenType.easeInOutQuad);

		LeanTween.alpha (loading_menu_back1_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_back2_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_valtabex_logo_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_menu_icon_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);

		// Must run here, because OnGUI moves background_Parent in the loading and playing states.
		Build_Background ();
	}

	/// <summary>
	/// Only advances when started as a coroutine. Each frame adds three units per second of play
	/// time to animRot and wraps it below 360, so 359.5 plus 1 becomes 0.5. When game_state leaves
	/// End, the loop ends and animRot returns to 0, so the next pop-up starts unrotated. Started
	/// outside End, it only resets animRot.
	/// </summary>
	public IEnumerator Animate_Victory ()
	{
		while (manager.game_state == Estado_De_Jogo_BuildDinos.End) {
			animRot += Time.deltaTime * 3;

			if (animRot > 360)
				animRot -= 360;

			yield return 0;
		}
		animRot = 0;
	}

	void Build_Background ()
	{
		background_Parent = new GameObject ("Back_Parent");
	}

	/// <summary>
	/// Makes the loading rects opaque at once, then fades each to 0 over half a second after a 1.5
	/// s delay.
	/// </summary>
	public void Animate_Loading ()
	{
		loading_game_back_Rect.alpha = 1f;
		loading_game_label_Rect.alpha = 1f;
		loading_game_icon_Rect.alpha = 1f;

		LeanTween.alpha (loading_game_back_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_game_label_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
		LeanTween.alpha (loading_game_icon_Rect, 0f, 0.5f).setDelay (1.5f).setEase (LeanTweenType.easeInOutQuad);
	}

	/// <summary>
	/// Tweens menu_logo_Rect's alpha to 1 over one second after a 0.01 s delay; nothing in this
	/// class lowers it first.
	/// </summary>
	public void Animate_Menu ()
	{
		LeanTween.alpha (menu_logo_Rect, 1f, 1f).setDelay (0.01f).setEase (LeanTweenType.easeInOutQuad);
	}

	void Draw_Game ()
	{
		// Drawn first so the back button and the character image appear over it.
		GUI.DrawTexture (new Rect (-165f, -160f, splash_back2.width, splash_back2.height), splash_back2);

		// This back button has no buttonFlag check. It resets the menu rects, shrinks itself, and
		// returns to the Start state when its move tween completes.
		if (GUI.Button (backRect.rect, string.Empty, bt_back)) {
			manager.Play_Bt_Back ();
			Reset_Menu_Buttons ();
			// Shrinking to 75% while moving by 12.5% of the size keeps the centre fixed. For
			// example, the 128-wide back button at x 78 becomes 96 wide at x 94, and its centre
			// stays at 142.
			LeanTween.scale (backRect, new Vector2 (backRect.width, backRect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
			// OnComplete_SwitchState unpacks this array as the state and its argument.
			LeanTween.move (backRect, new Vector2 (backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (OnComplete_SwitchState, new object[] { Estado_De_Jogo_BuildDinos.Start, null });
		}

		// Rotates everything drawn after it by 30 degrees about the origin of the current GUI
		// matrix, so only the character image is tilted. The matrix stays rotated until OnGUI sets
		// it again.
		GUIUtility.RotateAroundPivot (30, Vector2.zero);
		GUI.DrawTexture (new Rect (90f, 50f, kimboy.width / 1.25f, kimboy.height / 1.25f), kimboy);
	}

	/// <summary>
	/// Replaces the rects with new ones instead of editing them, which drops any size and position
	/// a tween left behind. It also clears buttonFlag so the buttons respond again.
	/// </summary>
	public void Reset_Menu_Buttons ()
	{
		buttonFlag = false;
		backRect = new LTRect (78f, 672f, 128f, 128f);
		game_bt_next = new LTRect (854f, 468f, 256, 256);

		menu_bt1_Rect = new LTRect (69f, 397f, bt_puzzle1.normal.background.width, bt_puzzle1.normal.background.height);
		menu_bt2_Rect = new LTRect (69f, 504f, bt_puzzle2.normal.background.width, bt_puzzle2.normal.background.height);
		menu_bt3_Rect = new LTRect (374f, 397f, bt_puzzle3.normal.background.width, bt_puzzle3.normal.background.height);
		menu_bt4_Rect = new LTRect (374f, 504f, bt_puzzle4.normal.background.width, bt_puzzle4.normal.background.height);
		menu_bt5_Rect = new LTRect (683f, 397f, bt_puzzle5.normal.background.width, bt_puzzle5.normal.background.height);
		menu_bt6_Rect = new LTRect (683f, 504f, bt_puzzle6.normal.background.width, bt_puzzle6.normal.background.height);
		menu_bt7_Rect = new LTRect (990f, 397f, bt_puzzle7.normal.background.width, bt_puzzle7.normal.background.height);
		menu_bt8_Rect = new LTRect (990f, 504f, bt_puzzle8.normal.background.width, bt_puzzle8.normal.background.height);
	}

	/// <summary>
	/// The "ad" counter is set to 0 on quit, so the next button handler starts counting from there.
	/// </summary>
	void OnApplicationQuit ()
	{
		PlayerPrefs.SetInt ("ad", 0);	

	}

	void OnGUI ()
	{
		// Maps design coordinates to the screen by scaling uniformly with ratioScale and shifting
		// by aspectCorrect. It is set at the start of every pass, which also undoes any rotation
		// left by Draw_Game or the End pop-up.
		GUI.matrix = Matrix4x4.TRS (S_Controlador_BuildDinos.aspectCorrect, Quaternion.identity, new Vector3 (S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1));


		// The state checks are separate ifs, but game_state holds a single value during a pass, so
		// only one block draws.
		if (manager.game_state == Estado_De_Jogo_BuildDinos.Loading_Menu) {
			GUI.DrawTexture (loading_menu_icon_Rect.rect, splash_icon);
			GUI.DrawTexture (new Rect (-75f, 257f, splash_back2.width, splash_back2.height), splash_back2);
			GUI.DrawTexture (new Rect (400f, 404f, splash_back1.width, splash_back1.height), splash_back1);
			GUI.DrawTexture (new Rect (185f, 522f, game_back_planet2.width, game_back_planet2.height), game_back_planet2);
			GUI.DrawTexture (new Rect (770f, 544f, game_back_planet1.width, game_back_planet1.height), game_back_planet1);
			GUI.DrawTexture (new Rect (855f, 245f, game_back_planet3.width, game_back_planet3.height), game_back_planet3);
		}

		if (manager.game_state == Estado_De_Jogo_BuildDinos.Loading_Playing) {



			// Keeps x and y and sets z to one less than MOVE_LAYER.
			background_Parent.transform.position = new Vector3 (background_Parent.transform.position.x, background_Parent.transform.position.y, S_Controlador_BuildDinos.MOVE_LAYER - 1);

			// Picks the preview image by puzzle: 0 and 1 use img_loading_game1, 2 and 3 use
			// img_loading_game2, and 4 to 7 use img_loading_game3, each with the shared pieces
			// image below it. Any other index draws neither.
			switch (selected_puzzle) {
			case 0:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game1);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 1:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game1);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 2:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game2);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 3:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game2);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 4:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game3);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 5:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game3);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;

			case 6:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game3);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;
			case 7:
				GUI.DrawTexture (loading_game_icon_Rect.rect, img_loading_game3);
				GUI.DrawTexture (new Rect (382f, 344f, img_loading_game_pieces.width, img_loading_game_pieces.height), img_loading_game_pieces);
				break;

			default:
				break;
			}
			// These decorations are drawn after the preview, so they overlap it.
			GUI.DrawTexture (new Rect (-75f, 257f, splash_back2.width, splash_back2.height), splash_back2);
			GUI.DrawTexture (new Rect (400f, 404f, splash_back1.width, splash_back1.height), splash_back1);
			GUI.DrawTexture (new Rect (185f, 522f, game_back_planet2.width, game_back_planet2.height), game_back_planet2);
			GUI.DrawTexture (new Rect (770f, 544f, game_back_planet1.width, game_back_planet1.height), game_back_planet1);
			GUI.DrawTexture (new Rect (855f, 245f, game_back_planet3.width, game_back_planet3.height), game_back_planet3);
			GUI.DrawTexture (new Rect (907f, 22f, 341f, 170f), logo);
		}

		if (manager.game_state == Estado_De_Jogo_BuildDinos.Playing) {
			// During play, z goes to GUI_LAYER3.
			background_Parent.transform.position = new Vector3 (background_Parent.transform.position.x, background_Parent.transform.position.y, S_Controlador_BuildDinos.GUI_LAYER3);
			Draw_Game ();
		}
		if (manager.game_state == Estado_De_Jogo_BuildDinos.Start) {
			GUI.DrawTexture (menu_logo_Rect.rect, logo);
			GUI.DrawTexture (menu_valtabex_logo_Rect.rect, splash_valtabex_logo);

			// Titles are rebuilt from the language preference on every GUI pass, just before the
			// button that shows them.
			string puzzle_title = string.Empty;

			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				puzzle_title = "Estrada Desordenada";
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				puzzle_title = "Calle Desordenada";
			}
			else {
				puzzle_title = "Rambling road";
			}

			// The first press sets buttonFlag, so later presses on any menu button do nothing
			// until Reset_Menu_Buttons runs. The tween's completion calls Load_Game_Level, which
			// ignores the 0 passed here and reads selected_puzzle instead.
			if (GUI.Button (menu_bt1_Rect.rect, puzzle_title, bt_puzzle1)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					buttonFlag = true;
					LeanTween.scale (menu_bt1_Rect, new Vector2 (menu_bt1_Rect.width, menu_bt1_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt1_Rect, new Vector2 (menu_bt1_Rect.rect.x + menu_bt1_Rect.rect.width * 0.125f, menu_bt1_Rect.rect.y + menu_bt1_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 0);
					selected_puzzle = 0;
					puzzle_name = puzzle_title;
					selectedIcon = icon1;
				}
			}

			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				puzzle_title = "Alfândega";
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				puzzle_title = "Aduana";
			}
			else {
				puzzle_title = "Customs";
			}
			// Buttons two to eight repeat the first one's steps with their own rect, index and
			// icon. The index given to Load_Game_Level matches the one stored in selected_puzzle.
			if (GUI.Button (menu_bt2_Rect.rect, puzzle_title, bt_puzzle2)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 1;
					selectedIcon = icon2;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt2_Rect, new Vector2 (menu_bt2_Rect.width, menu_bt2_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt2_Rect, new Vector2 (menu_bt2_Rect.rect.x + menu_bt2_Rect.rect.width * 0.125f, menu_bt2_Rect.rect.y + menu_bt2_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 1);
				}
			}
			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				puzzle_title = "Lars";
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				puzzle_title = "Granja";
			}
			else {
				puzzle_title = "Farm";
			}
			if (GUI.Button (menu_bt3_Rect.rect, puzzle_title, bt_puzzle3)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 2;
					selectedIcon = icon3;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt3_Rect, new Vector2 (menu_bt3_Rect.width, menu_bt3_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt3_Rect, new Vector2 (menu_bt3_Rect.rect.x + menu_bt3_Rect.rect.width * 0.125f, menu_bt3_Rect.rect.y + menu_bt3_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 2);
				}
			}
			if(PlayerPrefs.GetInt("languageChanged") == 1) {
			puzzle_title = "Rancho";
			}
			else if(PlayerPrefs.GetInt("languageChanged") == 2) {
			puzzle_title = "Rancho";
			}
			else {
			puzzle_title = "Ranch";
			}
			if (GUI.Button (menu_bt4_Rect.rect, puzzle_title, bt_puzzle4)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 3;
					selectedIcon = icon4;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt4_Rect, new Vector2 (menu_bt4_Rect.width, menu_bt4_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt4_Rect, new Vector2 (menu_bt4_Rect.rect.x + menu_bt4_Rect.rect.width * 0.125f, menu_bt4_Rect.rect.y + menu_bt4_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 3);
				}
			}
		
		if (PlayerPrefs.GetInt ("languageChanged") == 1) {
			puzzle_title = "Preso";
		}
		else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
			puzzle_title = "Preso";
		}
		else {
			puzzle_title = "Caught";
		}
			if (GUI.Button (menu_bt5_Rect.rect, puzzle_title, bt_puzzle5)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 4;
					selectedIcon = icon5;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt5_Rect, new Vector2 (menu_bt5_Rect.width, menu_bt5_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt5_Rect, new Vector2 (menu_bt5_Rect.rect.x + menu_bt5_Rect.rect.width * 0.125f, menu_bt5_Rect.rect.y + menu_bt5_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 4);
				}
			}
		if (PlayerPrefs.GetInt ("languageChanged") == 1) {
			puzzle_title = "Praça";
		}
		else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
			puzzle_title = "Plaza";
		}
		else {
			puzzle_title = "Square";
		}
			if (GUI.Button (menu_bt6_Rect.rect, puzzle_title, bt_puzzle6)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 5;
					selectedIcon = icon6;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt6_Rect, new Vector2 (menu_bt6_Rect.width, menu_bt6_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt6_Rect, new Vector2 (menu_bt6_Rect.rect.x + menu_bt6_Rect.rect.width * 0.125f, menu_bt6_Rect.rect.y + menu_bt6_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 5);
				}
			}
			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				puzzle_title = "Supernovas";
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				puzzle_title = "Supernovas";
			}
			else {
				puzzle_title = "Supernovas";
			}
			if (GUI.Button (menu_bt7_Rect.rect, puzzle_title, bt_puzzle7)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 6;
					selectedIcon = icon7;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt7_Rect, new Vector2 (menu_bt7_Rect.width, menu_bt7_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt7_Rect, new Vector2 (menu_bt7_Rect.rect.x + menu_bt7_Rect.rect.width * 0.125f, menu_bt7_Rect.rect.y + menu_bt7_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 6);
				}
			}
			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				puzzle_title = "Oficina";
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				puzzle_title = "Fábrica";
			}
			else {
				puzzle_title = "Factory";
			}
			if (GUI.Button (menu_bt8_Rect.rect, puzzle_title, bt_puzzle8)) {
				if (!buttonFlag) {
					manager.Play_Bt_Menu ();
					selected_puzzle = 7;
					selectedIcon = icon8;
					buttonFlag = true;
					puzzle_name = puzzle_title;
					LeanTween.scale (menu_bt8_Rect, new Vector2 (menu_bt8_Rect.width, menu_bt8_Rect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.move (menu_bt8_Rect, new Vector2 (menu_bt8_Rect.rect.x + menu_bt8_Rect.rect.width * 0.125f, menu_bt8_Rect.rect.y + menu_bt8_Rect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (Load_Game_Level, 7);
				}
			}

			// Unlike the puzzle buttons, this one is not guarded by buttonFlag. It stores InGame
			// as 1 and, after its tween, OnComplete_LoadLevel loads the scene named here.
			if (GUI.Button (backRect.rect, string.Empty, bt_back)) {
				manager.Play_Bt_Back ();
				LeanTween.scale (backRect, new Vector2 (backRect.width, backRect.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
				PlayerPrefs.SetInt ("InGame", 1);
				LeanTween.move (backRect, new Vector2 (backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic).setOnComplete (OnComplete_LoadLevel, "cena_menu_minijogos");
			}
		}

		if (manager.game_state == Estado_De_Jogo_BuildDinos.End) {
			// With GUI disabled, the game screen is drawn behind the pop-up while its back button
			// cannot respond.
			GUI.enabled = false;
			Draw_Game ();
			GUI.enabled = true;

			// Resetting the matrix discards Draw_Game's 30-degree rotation before the overlay is
			// drawn.
			GUI.matrix = Matrix4x4.TRS (S_Controlador_BuildDinos.aspectCorrect, Quaternion.identity, new Vector3 (S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1));
			// The half-transparent tint makes the black texture dim the game behind it.
			GUI.color = new Color (1, 1, 1, 0.5f);
			GUI.DrawTexture (new Rect (-160, -100f, 1600f, 1035), black);

			GUI.color = Color.white;
			// Spins the shadow by animRot about a point at half the screen size, given in the
			// coordinates of the current matrix.
			GUIUtility.RotateAroundPivot (animRot, new Vector2 (Screen.width / 2, Screen.height / 2));
			GUI.DrawTexture (new Rect (-160, -100f, 1600f, 900), pop_up_background_shadow);

			// Resets the matrix again so the spin does not affect the pop-up, the label or the
			// button.
			GUI.matrix = Matrix4x4.TRS (S_Controlador_BuildDinos.aspectCorrect, Quaternion.identity, new Vector3 (S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1));
			GUI.color = Color.white;

			GUI.DrawTexture (new Rect (125, 139, pop_up_background_no_shadow.width, pop_up_background_no_shadow.height), pop_up_background_no_shadow);
			GUI.DrawTexture (new Rect (220f, 0f, pop_up_icon.width / 1.25f, pop_up_icon.height / 1.25f), pop_up_icon);

			// The font size is set to 120 on every pass, overriding the style's own value.
			lb_pop_up_congrats.fontSize = 120;

			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				GUI.Label (new Rect (148, 380, 1000, 100), "Parabéns!", lb_pop_up_congrats);
			}
			else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
				GUI.Label (new Rect (148, 380, 1000, 100), "¡Felicitaciones!", lb_pop_up_congrats);
			}
			else {
				GUI.Label (new Rect (148, 380, 1000, 100), "Congratulations!", lb_pop_up_congrats);

			}

			// GUI.Button is called first, so the button is always drawn; buttonFlag then decides
			// whether the press counts.
			if (GUI.Button (game_bt_next.rect, string.Empty, bt_next) && !buttonFlag) {
				LeanTween.scale (game_bt_next, new Vector2 (game_bt_next.width, game_bt_next.height) * 0.75f, 0.25f).setEase (LeanTweenType.easeOutElastic);
				LeanTween.move (game_bt_next, new Vector2 (game_bt_next.rect.x + game_bt_next.rect.width * 0.125f, game_bt_next.rect.y + game_bt_next.rect.height * 0.125f), 0.25f).setEase (LeanTweenType.easeOutElastic);

				
				// The counter is kept in PlayerPrefs across presses and sessions. With no key it
				// starts at 0, and a stored value of 4 or more is replaced by a random 1 to 8,
				// since Random.Range excludes the int maximum. After the increment, presses from a
				// fresh start store 1, 2, 3 and 4; from 4 onward, only a draw of 1 or 2 yields a
				// value under 4.
				int ad;
				
				if (PlayerPrefs.HasKey("ad"))
				{
					ad = PlayerPrefs.GetInt("ad");

					if (ad >= 4)
					{
						ad = UnityEngine.Random.Range(1, 9);
					}
				}
				else
				{
					ad = 0;
				}

				++ad;

				PlayerPrefs.SetInt("ad", ad);

				// The delayed path needs a local-area network connection and a counter under 4.
				// Otherwise the return to the Start state happens within this pass.
				if (Application.internetReachability.Equals(NetworkReachability.ReachableViaLocalAreaNetwork) && ad < 4)
				{
					adShowing = true;
					// Three seconds later, waitForAd returns to Start, unless a resume did so
					// first.
					StartCoroutine(waitForAd(3f));
				}
				else
				{
					adShowing = false;
					manager.Play_Bt_Next();
					buttonFlag = true;
					OnComplete_SwitchState(new object[]{Estado_De_Jogo_BuildDinos.Start, null});
				}
			}
		}
		
		
	}

	/// <summary>
	/// Acts only on resume (pauseStatus false) with a delayed return pending. It performs the same
	/// return to the menu that waitForAd would, and clearing adShowing makes the waiting coroutine
	/// stop.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
		}
		else
		{
			if(adShowing == true)
			{

				
				adShowing = false;
				manager.Play_Bt_Next();
				buttonFlag = true;
				OnComplete_SwitchState(new object[]{Estado_De_Jogo_BuildDinos.Start, null});
			}
		}
	}
	
	/// <summary>
	/// Returns to the Start state after the given number of seconds, through the same steps as the
	/// immediate branch of the next button.
	/// </summary>
	IEnumerator waitForAd(float time)
	{
		yield return new WaitForSeconds(time);
		// A resume during the wait has already returned to the menu and cleared the flag.
		if (!adShowing)
			yield break;
		adShowing = false;
		manager.Play_Bt_Next();
		buttonFlag = true;
		OnComplete_SwitchState(new object[]{Estado_De_Jogo_BuildDinos.Start, null});
	}

	/// <summary>
	/// The tween's param is not used. The puzzle comes from selected_puzzle, which is set in the
	/// same press before the 0.25 s tween ends.
	/// </summary>
	void Load_Game_Level (object param)
	{
		manager.Switch_State (Estado_De_Jogo_BuildDinos.Loading_Playing, selected_puzzle);
	}

	/// <summary>
	/// param must be an object[] holding { state, argument }.
	/// </summary>
	void OnComplete_SwitchState (object param)
	{
		Reset_Menu_Buttons ();
		// A param that is not an object[] throws here, after the rects have already been reset.
		object[] state_and_param = (object[])param;
		manager.Switch_State ((Estado_De_Jogo_BuildDinos)state_and_param [0], state_and_param [1]);

		
	}

	/// <summary>
	/// Resets the buttons, then loads the scene named by param, which must be a string;
	/// Application.LoadLevel replaces the current scene.
	/// </summary>
	void OnComplete_LoadLevel(object param)
	{
		Reset_Menu_Buttons();
		Application.LoadLevel((string)param);
		
	}

	/// <summary>
	/// Creates a GUI_Parent object holding one sprite child made from the slider texture. The
	/// sprite is pivoted at its top-left corner, scaled like the GUI, and placed where the design
	/// point (849, -90) falls on screen.
	/// </summary>
	public void DrawGUISprites ()
	{
		GameObject gui_Parent = new GameObject ("GUI_Parent");

		GameObject sli_gui = new GameObject ("Slider_GUI");
		sli_gui.transform.parent = gui_Parent.transform;
		Sprite band_sprite = Sprite.Create (slider, new Rect (0, 0, slider.width, slider.height), new Vector2 (0f, 1f));

		SpriteRenderer sR_band = sli_gui.AddComponent<SpriteRenderer> ();
		sR_band.sprite = band_sprite;
		sli_gui.transform.localScale = new Vector3 (S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1);
		// The design point is scaled and offset the same way OnGUI's matrix does. Its y is
		// subtracted from Screen.height because GUI y grows downward while screen y grows upward,
		// and z 1 is the distance in front of the main camera.
		sli_gui.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (S_Controlador_BuildDinos.ratioScale * 849f + S_Controlador_BuildDinos.aspectCorrect.x, Screen.height - (S_Controlador_BuildDinos.ratioScale * -90f + S_Controlador_BuildDinos.aspectCorrect.y), 1));
		// After the conversion, the sprite is nudged 0.1 to the right and moved to the GUI_LAYER1
		// depth.
		sli_gui.transform.position = new Vector3 (sli_gui.transform.position.x + 0.1f, sli_gui.transform.position.y, S_Controlador_BuildDinos.GUI_LAYER1);
		BoxCollider2D col = sli_gui.AddComponent<BoxCollider2D> ();
		// The collider is first sized from the sprite; its x offset and width are then replaced,
		// and its y values are kept.
		col.offset = new Vector2 (3.2f, col.offset.y);
		col.size = new Vector2 (3.4f, col.size.y);
		// LayerMask.NameToLayer returns -1 for a layer name that is not defined in the project.
		sli_gui.layer = LayerMask.NameToLayer ("SliderGUI");
	}

	public void DestroyGUISprites ()
	{
		// Finds the object by name, so each call removes one GUI_Parent.
		Destroy (GameObject.Find ("GUI_Parent"));
	}


	void Update ()
	{
		// On Android, holding the Home or Menu key sets the counter to 0 on every frame the key is
		// down, as quitting does.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Home)) {
				PlayerPrefs.SetInt ("ad", 0);
			}
			if (Input.GetKey (KeyCode.Menu)) {
				PlayerPrefs.SetInt ("ad", 0);
			}
				
		}
	}
}
