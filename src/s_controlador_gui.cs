/*
 * Draws the sliding-puzzle screens with Unity's immediate-mode GUI and turns button presses into
 * state changes on the manager it references. OnGUI runs each frame, reads manager.game_state and
 * draws the matching screen: intro splash, loading, difficulty grid, playing, end pop-up, final
 * picture or paused. Positions are in a fixed layout space that GUI.matrix maps onto the screen.
 * LeanTween animates the alpha, position and size of the LTRect fields that OnGUI reads, and a
 * button press starts a shrink tween whose completion callback calls manager.SwitchState or loads
 * a scene. Start builds the rectangles, Reset_Menu_Buttons rebuilds the button ones and clears the
 * one-press guard, and PlayerPrefs keys carry the language choice and a counter read when leaving
 * the final screen.
 */
using System;
using System.Collections;
using UnityEngine;

public class s_controlador_gui : MonoBehaviour
{
	public int							menu_select_size = 40;
	public int							congrats_size = 30;
	public int							clock_size = 40;
	public int							points_size = 20;
	/// <summary>
	/// Base font size for the three medal labels; Draw_Game multiplies it by DPIRATIO each frame,
	/// so 30 at a ratio of 1.5 gives 45.
	/// </summary>
	public int							medal_time_size = 30;
	public int							current_level_size = 30;
	public Texture2D					splash_back;
	public Texture2D					splash_back_game;

	public Texture2D					splash_back_PT;
	public Texture2D					splash_back_ES;
	public Texture2D					splash_icon;
	public Texture2D					splash_back_icon1;
	public Texture2D					splash_back_icon2;
	public Texture2D					splash_back_icon3;

	/// <summary>
	/// Drawn as the difficulty-menu logo and, at half size, in the top-left corner while playing;
	/// Awake may replace it with a localized texture.
	/// </summary>
	public Texture2D					img_logo;
	public Texture2D					img_valtabex_logo;
	public Texture2D					img_medal_B;
	public Texture2D					img_medal_S;
	public Texture2D					img_medal_G;
	/// <summary>
	/// Drawn at half opacity over the whole layout to dim the game behind the end pop-up.
	/// </summary>
	public Texture2D					black;
	public Texture						kimboy;

	public Texture2D					pop_up_background;
	public Texture2D					pop_up_icon;

	public Texture2D					imageSplashExtra1;
	public Texture2D					imageSplashExtra2;
	
	private Color						start_img_color = Color.white;
	private Color						start_lb_color = Color.white;

	// High res. splash screen + backround
	private LTRect						backRect;
	private LTRect						splash_back_Rect;
	private LTRect						splash_icon_Rect;
	private LTRect						splash_logo_Rect;
	
	// Move buttons
	private LTRect						menu_logo_Rect;
	private LTRect						menu_logo_valtabex_Rect;
	private LTRect						menu_easy_lb_Rect;
	private LTRect						menu_normal_lb_Rect;
	private LTRect						menu_hard_lb_Rect;
	private LTRect						menu_easy_bt1_Rect;
	private LTRect						menu_easy_bt2_Rect;
	private LTRect						menu_easy_bt3_Rect;
	private LTRect						menu_normal_bt1_Rect;
	private LTRect						menu_normal_bt2_Rect;
	private LTRect						menu_normal_bt3_Rect;
	private LTRect						menu_hard_bt1_Rect;
	private LTRect						menu_hard_bt2_Rect;
	private LTRect						menu_hard_bt3_Rect;
	private LTRect						loading_game_icon_Rect;
	private LTRect						loading_back_Rect;
	private LTRect						loading_game_back_Rect;
	private LTRect						loading_label_Rect;
	private LTRect						loading_game_label_Rect;
	private LTRect						loading_button_Rect;
	/// <summary>
	/// Next button on the end pop-up; its press tween ends in the switch to End2.
	/// </summary>
	private LTRect						game_bt_next;

	
	// Pop-ups
	private LTRect						end_background_Rect;
	/// <summary>
	/// Set when leaving the final screen takes the timed path; whichever of waitForAd or
	/// OnApplicationPause sees it set first clears it and returns to Difficulty, so that switch
	/// happens once.
	/// </summary>
	private	bool						adShowing;
	private GameObject					background_Parent;
	public	GameObject					back_tile_prefab;
	/// <summary>
	/// Handle to the looping bob of the loading button, created paused in Start and resumed by
	/// Animate_Loading.
	/// </summary>
	private LTDescr						button_move_anim;
	private Material					back_material;
	/// <summary>
	/// One-press guard for the difficulty grid and the Next button: the first accepted press sets
	/// it so no second press starts another tween chain, and only Reset_Menu_Buttons clears it. The
	/// back buttons do not check it.
	/// </summary>
	private bool						buttonFlag = false;
	public 	Color						color_back;
	public	Texture2D					pop_up_background_shadow2;
	/// <summary>
	/// Degrees the end-screen shadow is turned by; Animate_Victory advances it and keeps it within
	/// 0 to 360.
	/// </summary>
	private float						animRot = 0f;
	public	Color						colortest;
	private LTRect						end_shadow_Rect;
	
	// GUI Styles.
	public GUIStyle						lb_pop_up_congrats;
	public GUIStyle						lb_current_puzzle;
	public GUIStyle						lb_medalB;
	public GUIStyle						lb_medalS;
	public GUIStyle						lb_medalG;
	public GUIStyle						bt_next;
	public GUIStyle						lb_current_time;
	public GUIStyle						lb_menu_diff;
	public GUIStyle						bt_back_game;
	public GUIStyle						bt_help_game;
	public GUIStyle						bt_menu1;
	public GUIStyle						bt_menu2;
	public GUIStyle						bt_menu3;
	public GUIStyle						bt_menu4;
	public GUIStyle						bt_menu5;
	public GUIStyle						bt_menu6;
	public GUIStyle						bt_menu7;
	public GUIStyle						bt_menu8;
	public GUIStyle						bt_menu9;
	
	// Variáveis do jogo.
	public string						loading_text = string.Empty;
	/// <summary>
	/// Elapsed time in seconds, shown through Parse_Time on the playing, paused and final screens;
	/// this class only reads it.
	/// </summary>
	public float 						counter_clock = 0f;

	// Referencias externas.
	public	s_controlador_sliding_puzzle manager;
	
	#region ---------- INICIALIZAÇÃO E CONFIGURAÇÃO ----------
	
	/// <summary>
	/// Frees unused assets and forces a collection, then swaps the three logo textures for a
	/// localized one when languageChanged is 1 or 2; any other value keeps the textures set in the
	/// inspector. The chained assignment gives all three fields the same texture.
	/// </summary>
	void Awake ()
	{
		// force gc collect to reduce on-device memory consumption
		Debug.Log("Unloading...");
		Resources.UnloadUnusedAssets();
		Debug.Log("Collecting...");
		GC.Collect();
		
		if (PlayerPrefs.GetInt("languageChanged") == 1) {
			splash_icon = img_logo = pop_up_icon = splash_back_PT;
		} else if (PlayerPrefs.GetInt("languageChanged") == 2) {
			splash_icon = img_logo = pop_up_icon = splash_back_ES;
		}
	}

	/// <summary>
	/// Builds each rectangle in layout units, then starts the splash fade and the paused button
	/// bob. Rectangles sized from textures or GUIStyle backgrounds read those assets here, so those
	/// inspector references must be set before Start runs.
	/// </summary>
	void Start ()
	{
		// Back-to-menu button.
		backRect 		= new LTRect(18, 652,128,128);

		// End pop-up rectangles.
		end_background_Rect = new LTRect(-160, -50, 1600, 900);
		end_shadow_Rect = new LTRect(0, 0, Screen.width, Screen.height);

		// Splash screen rectangles.
		splash_back_Rect= new LTRect(139, 296, splash_back.width, splash_back.height);
		splash_icon_Rect= new LTRect(118, 59, splash_icon.width, splash_icon.height);
		splash_logo_Rect= new LTRect(1000, 7, 282, 140);
		// Splash parts begin invisible; the tweens below raise them to 1 in half a second and
		// OnComplete_Fade then lowers them again.
		splash_back_Rect.alpha = 0f;
		splash_icon_Rect.alpha = 0f;
		splash_logo_Rect.alpha = 0f;
		
		// Menu rectangles.
		menu_logo_Rect			= new LTRect( 265, -57, 724, 361);
		menu_logo_valtabex_Rect		= new LTRect( 1000, 7, 282, 140);
		menu_easy_lb_Rect		= new LTRect( 266, 250, 500, 100);
		menu_normal_lb_Rect		= new LTRect( 552, 250, 500, 100);
		menu_hard_lb_Rect		= new LTRect( 905, 250, 500, 100);
		menu_easy_bt1_Rect		= new LTRect( 183 , 312 , bt_menu1.normal.background.width, bt_menu1.normal.background.height);
		menu_easy_bt2_Rect		= new LTRect( 183 , 456 , bt_menu4.normal.background.width, bt_menu4.normal.background.height);
		menu_easy_bt3_Rect		= new LTRect( 183 , 600 , bt_menu7.normal.background.width, bt_menu7.normal.background.height);
		menu_normal_bt1_Rect	= new LTRect( 534 , 312 , bt_menu2.normal.background.width, bt_menu2.normal.background.height);
		menu_normal_bt2_Rect	= new LTRect( 534 , 456 , bt_menu5.normal.background.width, bt_menu5.normal.background.height);
		menu_normal_bt3_Rect	= new LTRect( 534 , 600 , bt_menu8.normal.background.width, bt_menu8.normal.background.height);
		menu_hard_bt1_Rect		= new LTRect( 883 , 312 , bt_menu3.normal.background.width, bt_menu3.normal.background.height);
		menu_hard_bt2_Rect		= new LTRect( 883 , 456 , bt_menu6.normal.background.width, bt_menu6.normal.background.height);
		menu_hard_bt3_Rect		= new LTRect( 883 , 600 , bt_menu9.normal.background.width, bt_menu9.normal.background.height);
		
		// Loading rectangles.
		loading_back_Rect		= new LTRect( 640 - splash_back.width/2f , 400 - splash_back.height/2f , splash_back.width, splash_back.height);
		loading_label_Rect		= new LTRect( 640 - splash_icon.width/2f , 400 - splash_icon.height/2f , splash_icon.width, splash_icon.height);
		loading_button_Rect		= new LTRect( 738, 673, 512, 128 );
		
		// selector rectangles.
		game_bt_next			= new LTRect(895, 480, 256, 256);

		// Game end/loading rectangles.
		loading_game_icon_Rect	= new LTRect( 1000, 7, 282, 140);
		loading_game_back_Rect	= new LTRect( 139, 296, splash_back_game.width, splash_back_game.height);
		loading_game_label_Rect	= new LTRect( 382, 270, splash_back_icon1.width, splash_back_icon1.height);
		
		// Do splash animation.
		LeanTween.alpha(splash_back_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(0.01f);
		// Only the icon tween carries the callback; both fades share duration and delay, so they
		// finish together when OnComplete_Fade schedules the fade-out.
		LeanTween.alpha(splash_icon_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(0.01f).setOnComplete(OnComplete_Fade);

		// Do start button animation.
		float orig_y = loading_button_Rect.y;
		loading_button_Rect.y -= 5f;
		button_move_anim = LeanTween.move(loading_button_Rect, new Vector2(loading_button_Rect.x, orig_y + 5f), 0.7f).setDelay(0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		// Held paused until Animate_Loading resumes it, so the bob only starts once the loading
		// screen fades in.
		button_move_anim.pause();
	}

	/// <summary>
	/// Advances animRot by three degrees per second each frame for as long as the manager stays in
	/// End, wrapping past 360; once the state changes it exits and sets the angle back to 0 so the
	/// next end screen starts unrotated. It runs only when started as a coroutine.
	/// </summary>
	public IEnumerator Animate_Victory()
	{
		while (manager.game_state == Estado_De_Jogo.End)
		{
			animRot += Time.deltaTime * 3f;
			if (animRot > 360f)
				animRot -= 360f;
			yield return 0;
		}
		animRot=0f;
	}

	/// <summary>
	/// Sets the final picture's rectangle to transparent and tweens its alpha to 1 over one second.
	/// </summary>
	public void Animate_End2() {
		end_background_Rect.alpha = 0;
		LeanTween.alpha(end_background_Rect, 1, 1);
	}
	
	/// <summary>
	/// Reset_Menu_Buttons replaces the button LTRect objects, and each tween holds the object it
	/// was given, so the reset must come before the alphas are zeroed and the fades started; in the
	/// other order the fades would act on objects OnGUI no longer draws.
	/// </summary>
	public void Animate_Menu()
	{
		// Reset buttons FIRST!
		Reset_Menu_Buttons();
		
		// Reset alphas.
		menu_logo_Rect.alpha = 0f;
		menu_easy_lb_Rect.alpha = 0f;
		menu_normal_lb_Rect.alpha = 0f;
		menu_hard_lb_Rect.alpha = 0f;
		
		// The logo fades in over one second; the buttons and labels below each get a random delay
		// between 0 and 1 s, so the grid appears piece by piece and the whole fade ends within two
		// seconds.
		LeanTween.alpha(menu_logo_Rect, 1f, 1f).setDelay(0.01f).setEase(LeanTweenType.easeInOutQuad);
		
		menu_easy_bt1_Rect.alpha		= 0f;
		menu_easy_bt2_Rect.alpha		= 0f;
		menu_easy_bt3_Rect.alpha = 0f;
		menu_normal_bt1_Rect.alpha		= 0f;
		menu_normal_bt2_Rect.alpha		= 0f;
		menu_normal_bt3_Rect.alpha = 0f;
		menu_hard_bt1_Rect.alpha		= 0f;
		menu_hard_bt2_Rect.alpha		= 0f;
		menu_hard_bt3_Rect.alpha = 0f;
		
		LeanTween.alpha(menu_easy_bt1_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_easy_bt2_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_easy_bt3_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_normal_bt1_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_normal_bt2_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_normal_bt3_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_hard_bt1_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_hard_bt2_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_hard_bt3_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		
		LeanTween.alpha(menu_easy_lb_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_normal_lb_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.alpha(menu_hard_lb_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f,1f)).setEase(LeanTweenType.easeInOutQuad);
	}
	
	/// <summary>
	/// Scrolls the material's texture diagonally by deltaTime/35 per frame, so x reaches 1 after
	/// about 35 s and both axes snap back to zero; the loop never ends on its own.
	/// </summary>
	IEnumerator Animate_Background(Material material)
	{
		while (true)
		{
			material.mainTextureOffset = material.mainTextureOffset + new Vector2(Time.deltaTime/35, Time.deltaTime/35);
			if (material.mainTextureOffset.x >= 1f)
				material.mainTextureOffset = Vector2.zero;
			yield return 0;
		}
	}
	
	/// <summary>
	/// Creates a parent object and one instance of back_tile_prefab under it, scaled by ratioScale
	/// and a further 1.15 on x and y and placed at the world origin.
	/// </summary>
	void Build_Background()
	{
		background_Parent = new GameObject("Back_Parent");
		GameObject back_tile = Instantiate(back_tile_prefab);
		
		back_tile.transform.localScale = new Vector3(s_controlador_sliding_puzzle.ratioScale * back_tile.transform.localScale.x * 1.15f,
		                                      s_controlador_sliding_puzzle.ratioScale * back_tile.transform.localScale.y * 1.15f, 1f);
		
		// Center it.
		back_tile.transform.position = Vector3.zero;
		back_tile.transform.position = new Vector3(back_tile.transform.position.x, back_tile.transform.position.y, 0f);
		
		// Add parent.
		back_tile.transform.parent = background_Parent.transform;
	}

	/// <summary>
	/// Lowers each loading rectangle's alpha by the argument, then tweens it up to the argument
	/// over one second and starts the button bob; with rectangles at 1 and an argument of 1, each
	/// fades from 0 to 1.
	/// </summary>
	public void Animate_Loading(float alpha)
	{
		loading_back_Rect.alpha -= alpha;
		loading_button_Rect.alpha -= alpha;
		loading_label_Rect.alpha -= alpha;
		LeanTween.alpha(loading_back_Rect, alpha, 1).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(loading_button_Rect, alpha, 1).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(loading_label_Rect, alpha, 1).setEase(LeanTweenType.easeOutQuad);
		button_move_anim.resume();
	}
	
	/// <summary>
	/// Fires once the splash icon has faded in: both splash parts stay visible for one second, then
	/// fade out over half a second.
	/// </summary>
	private void OnComplete_Fade()
	{
		LeanTween.alpha(splash_back_Rect, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1);
		LeanTween.alpha(splash_icon_Rect, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1);
	}

	/// <summary>
	/// Clears the press guard and restores the button rectangles before starting the manager's
	/// SwitchState coroutine on this component; an argument that is not an object[] with two
	/// entries throws at the cast or the index.
	/// </summary>
	private void OnComplete_SwitchState(object param)
	{
		Reset_Menu_Buttons();
		// Expects an object[] where [0] is the target state and [1] is the payload passed through
		// to SwitchState.
		object[] state_and_param = (object[])param;
		StartCoroutine(manager.SwitchState((Estado_De_Jogo)state_and_param[0], state_and_param[1]));
	}

	/// <summary>
	/// Clears the press guard, then loads the scene whose name arrives as param, which must be a
	/// string.
	/// </summary>
	private void OnComplete_LoadLevel(object param)
	{
		Reset_Menu_Buttons();
		Application.LoadLevel((string)param);
	}

	void Update()
	{
		// On Android, holding Home or Menu sets the ad counter in PlayerPrefs back to 0.
		if (Application.platform == RuntimePlatform.Android) {
		if (Input.GetKey(KeyCode.Home))
			{
				PlayerPrefs.SetInt("ad",0);
			}
		if (Input.GetKey(KeyCode.Menu))
			{
				PlayerPrefs.SetInt("ad",0);
			}
		}
		// Starts a fresh LoadGame every frame the state is Loading_Game; the first copy to finish
		// its two-second wait switches to Playing, and its StopAllCoroutines then halts every
		// coroutine running on this component, the remaining copies included.
		if (manager.game_state == Estado_De_Jogo.Loading_Game)
			StartCoroutine(LoadGame());
	}

	IEnumerator LoadGame()
	{
		yield return new WaitForSeconds(2f);
		StartCoroutine(manager.SwitchState(Estado_De_Jogo.Playing, null));
		StopAllCoroutines();
	}

	/// <summary>
	/// Completion callback of the difficulty-grid tweens; param is the pressed button's int pair,
	/// column 0 to 2 then row 0 to 2, and is passed unchanged to SwitchState with Loading_Game.
	/// </summary>
	void Load_Game_Level(object param)
	{
		StartCoroutine(manager.SwitchState(Estado_De_Jogo.Loading_Game, param));
	}
	
	#endregion
	
	#region ---------- DESENHO ----------
	
	void OnGUI()
	{
		// Rebuilds the layout-to-screen matrix at the start of each call: translate by
		// aspectCorrect and scale both axes by ratioScale, so every rectangle below is in layout
		// units.
		GUI.matrix = Matrix4x4.TRS(s_controlador_sliding_puzzle.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_sliding_puzzle.ratioScale, s_controlador_sliding_puzzle.ratioScale , 1f));

		if (manager.game_state == Estado_De_Jogo.Intro) 
		{
			// Draw back.
			GUI.DrawTexture(splash_back_Rect.rect, splash_back);
			// Draw icon.
			GUI.DrawTexture(splash_icon_Rect.rect, splash_icon);
			// The two extra splash images use fixed positions and their own texture size; the left
			// one starts at x -120, partly off the layout.
			GUI.DrawTexture(new Rect(-120, 370, imageSplashExtra1.width, imageSplashExtra1.height), imageSplashExtra1);
			GUI.DrawTexture(new Rect(900, 389, imageSplashExtra2.width, imageSplashExtra2.height), imageSplashExtra2);

		}
		if (manager.game_state == Estado_De_Jogo.Loading_Game) 
		{
			GUI.DrawTexture(loading_game_back_Rect.rect, splash_back_game);				
			GUI.DrawTexture(new Rect(-120, 370, imageSplashExtra1.width, imageSplashExtra1.height), imageSplashExtra1);
			GUI.DrawTexture(new Rect(900, 389, imageSplashExtra2.width, imageSplashExtra2.height), imageSplashExtra2);
			
			// Picks the loading label by manager.level; a level outside 1 to 3 draws no label.
			switch (manager.level) 
			{
			case 1:
				GUI.DrawTexture(loading_game_label_Rect.rect, splash_back_icon1);
				break;
			case 2:
				GUI.DrawTexture(loading_game_label_Rect.rect, splash_back_icon2);
				break;
			case 3:
				GUI.DrawTexture(loading_game_label_Rect.rect, splash_back_icon3);
				break;
			}

		}
		if (manager.game_state == Estado_De_Jogo.Difficulty) 
		{
			GUI.DrawTexture(menu_logo_Rect.rect, img_logo);
			GUI.DrawTexture(menu_logo_valtabex_Rect.rect, img_valtabex_logo);


			// Menu label size follows the device DPI ratio: 70 at a ratio of 1, 105 at 1.5,
			// truncated to an int.
			lb_menu_diff.fontSize = (int)(70 * s_controlador_sliding_puzzle.DPIRATIO);
			// Portuguese and Spanish share the same three words, so both branches draw identical
			// labels.
			if (PlayerPrefs.GetInt("languageChanged") == 1) //Portugues
			{
				GUI.Label(menu_easy_lb_Rect.rect, "Fácil", lb_menu_diff);
				GUI.Label(menu_normal_lb_Rect.rect, "Normal", lb_menu_diff);
				GUI.Label(menu_hard_lb_Rect.rect, "Difícil", lb_menu_diff);
			} else if (PlayerPrefs.GetInt("languageChanged") == 2) //Espanhol
			{
				GUI.Label(menu_easy_lb_Rect.rect, "Fácil", lb_menu_diff);
				GUI.Label(menu_normal_lb_Rect.rect, "Normal", lb_menu_diff);
				GUI.Label(menu_hard_lb_Rect.rect, "Difícil", lb_menu_diff);
			} else //Ingles ou outra lingua
			{
				GUI.Label(menu_easy_lb_Rect.rect, "Easy", lb_menu_diff);
				GUI.Label(menu_normal_lb_Rect.rect, "Normal", lb_menu_diff);
				GUI.Label(menu_hard_lb_Rect.rect, "Hard", lb_menu_diff);
			}
			
			// First row of buttons.
			if (GUI.Button(menu_easy_bt1_Rect.rect, string.Empty, bt_menu1) && buttonFlag == false)
			{
				// Runs only while buttonFlag is false. GUI.Button is evaluated first, so the click
				// is consumed even when the guard then rejects it.
				manager.Play_Bt_Menu();
				buttonFlag = true;
								
				// Press feedback: shrink to 75% over 0.25 s while moving the corner in by 12.5% of
				// the size, which keeps the center fixed; a 256-wide button shrinks to 192 and
				// moves 32 right, so its center stays 128 from the old left edge. The move tween's
				// callback carries the button's grid pair to Load_Game_Level.
				LeanTween.scale(menu_easy_bt1_Rect, new Vector2(menu_easy_bt1_Rect.width, menu_easy_bt1_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_easy_bt1_Rect, new Vector2(menu_easy_bt1_Rect.rect.x + menu_easy_bt1_Rect.rect.width * 0.125f, menu_easy_bt1_Rect.rect.y + menu_easy_bt1_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{0,0});
			}
			
			if (GUI.Button(menu_normal_bt1_Rect.rect, string.Empty, bt_menu2) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_normal_bt1_Rect, new Vector2(menu_normal_bt1_Rect.width, menu_normal_bt1_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_normal_bt1_Rect, new Vector2(menu_normal_bt1_Rect.rect.x + menu_normal_bt1_Rect.rect.width * 0.125f, menu_normal_bt1_Rect.rect.y + menu_normal_bt1_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{1,0});
			}
			
			if (GUI.Button(menu_hard_bt1_Rect.rect, string.Empty, bt_menu3) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_hard_bt1_Rect, new Vector2(menu_hard_bt1_Rect.width, menu_hard_bt1_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_hard_bt1_Rect, new Vector2(menu_hard_bt1_Rect.rect.x + menu_hard_bt1_Rect.rect.width * 0.125f, menu_hard_bt1_Rect.rect.y + menu_hard_bt1_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{2,0});
			}
			
			// Second row of buttons.
			if (GUI.Button(menu_easy_bt2_Rect.rect, string.Empty, bt_menu4) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_easy_bt2_Rect, new Vector2(menu_easy_bt2_Rect.width, menu_easy_bt2_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				// Same pattern as the first row; the pair's second value is the row, 1 here and 2
				// in the third row.
				LeanTween.move(menu_easy_bt2_Rect, new Vector2(menu_easy_bt2_Rect.rect.x + menu_easy_bt2_Rect.rect.width * 0.125f, menu_easy_bt2_Rect.rect.y + menu_easy_bt2_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{0,1});
			}
			
			if (GUI.Button(menu_normal_bt2_Rect.rect, string.Empty, bt_menu5) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_normal_bt2_Rect, new Vector2(menu_normal_bt2_Rect.width, menu_normal_bt2_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_normal_bt2_Rect, new Vector2(menu_normal_bt2_Rect.rect.x + menu_normal_bt2_Rect.rect.width * 0.125f, menu_normal_bt2_Rect.rect.y + menu_normal_bt2_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{1,1});
			}
			
			if (GUI.Button(menu_hard_bt2_Rect.rect, string.Empty, bt_menu6) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_hard_bt2_Rect, new Vector2(menu_hard_bt2_Rect.width, menu_hard_bt2_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_hard_bt2_Rect, new Vector2(menu_hard_bt2_Rect.rect.x + menu_hard_bt2_Rect.rect.width * 0.125f, menu_hard_bt2_Rect.rect.y + menu_hard_bt2_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{2,1});
			}
			
			
			// Third row of buttons.
			if (GUI.Button(menu_easy_bt3_Rect.rect, string.Empty, bt_menu7) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_easy_bt3_Rect, new Vector2(menu_easy_bt3_Rect.width, menu_easy_bt3_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_easy_bt3_Rect, new Vector2(menu_easy_bt3_Rect.rect.x + menu_easy_bt3_Rect.rect.width * 0.125f, menu_easy_bt3_Rect.rect.y + menu_easy_bt3_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{0,2});
			}
			
			if (GUI.Button(menu_normal_bt3_Rect.rect, string.Empty, bt_menu8) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_normal_bt3_Rect, new Vector2(menu_normal_bt3_Rect.width, menu_normal_bt3_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_normal_bt3_Rect, new Vector2(menu_normal_bt3_Rect.rect.x + menu_normal_bt3_Rect.rect.width * 0.125f, menu_normal_bt3_Rect.rect.y + menu_normal_bt3_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{1,2});
			}
			
			if (GUI.Button(menu_hard_bt3_Rect.rect, string.Empty, bt_menu9) && buttonFlag == false)
			{
				manager.Play_Bt_Menu();
				buttonFlag = true;
				
				LeanTween.scale(menu_hard_bt3_Rect, new Vector2(menu_hard_bt3_Rect.width, menu_hard_bt3_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(menu_hard_bt3_Rect, new Vector2(menu_hard_bt3_Rect.rect.x + menu_hard_bt3_Rect.rect.width * 0.125f, menu_hard_bt3_Rect.rect.y + menu_hard_bt3_Rect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Load_Game_Level, new int[]{2,2});
			}
			
			// Back-to-menu button.
			if (GUI.Button(backRect.rect, string.Empty, bt_back_game))
			{
				print ("1");
				// Back from the difficulty grid leaves this scene: it plays the sound, stores
				// InGame as 1 in PlayerPrefs and loads cena_menu_minijogos when the move tween
				// completes.
				manager.Play_Bt_Back();
				
				LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				
				PlayerPrefs.SetInt("InGame", 1);
				LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(OnComplete_LoadLevel, "cena_menu_minijogos");
			}
		}
		// Playing draws the board overlay; End draws the same overlay again beneath its pop-up.
		if (manager.game_state == Estado_De_Jogo.Playing)
			Draw_Game();
		if (manager.game_state == Estado_De_Jogo.End)
		{
			// With GUI.enabled false, Draw_Game's help and back buttons are drawn but ignore
			// clicks, so only the pop-up's Next button responds.
			GUI.enabled = false;
			GUI.color = new Color(1f,1f,1f,2f);
			Draw_Game();
			GUI.enabled = true;
			GUI.color = new Color(1f,1f,1f,0.5f);
			GUI.DrawTexture(new Rect(-160, -100, 1600, 1035), black);
			GUI.color = Color.white;
			// Rotates the shadow by animRot around the screen center; RotateAroundPivot changes
			// GUI.matrix, so the matrix is rebuilt right after to keep the rest of the pop-up
			// upright.
			GUIUtility.RotateAroundPivot(animRot, new Vector2(Screen.width/2, Screen.height/2));
			GUI.DrawTexture(new Rect(-160,-100,1600,900), pop_up_background_shadow2);
			
			GUI.matrix = Matrix4x4.TRS(s_controlador_sliding_puzzle.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_sliding_puzzle.ratioScale, s_controlador_sliding_puzzle.ratioScale , 1f));
			
			GUI.DrawTexture(new Rect(129, 144, pop_up_background.width, pop_up_background.height), pop_up_background);
			
			GUI.color = Color.white;

			// The icon is drawn at 80% of its texture size, since dividing by 1.25 equals
			// multiplying by 0.8.
			GUI.DrawTexture(new Rect(250, 0, pop_up_icon.width /1.25f , pop_up_icon.height /1.25f), pop_up_icon);

			lb_pop_up_congrats.fontSize = 120;
			// The Portuguese label sits 50 layout units higher than the Spanish and English ones.
			if (PlayerPrefs.GetInt("languageChanged") == 1) //Portugues
				GUI.Label(new Rect(128+20, 202+128, 1000, 100), "Parabéns!", lb_pop_up_congrats);
			else if (PlayerPrefs.GetInt("languageChanged") == 2) //Espanhol
				GUI.Label(new Rect(128+20, 202+128+50, 1000, 100), "¡Felicitaciones!", lb_pop_up_congrats);
			else //Ingles ou outra lingua
				GUI.Label(new Rect(128+20, 202+128+50, 1000, 100), "Congratulations!", lb_pop_up_congrats);
			
				// my_medal 0, 1 and 2 show bronze, silver and gold at the same spot; any other
				// value draws no medal.
				switch (manager.my_medal) 
				{
					case (0):
					GUI.DrawTexture(new Rect(575, 486, img_medal_B.width, img_medal_B.height), img_medal_B);
					break;
					case (1):
					GUI.DrawTexture(new Rect(575, 486, img_medal_S.width, img_medal_S.height), img_medal_S);
					break;
					case (2):
					GUI.DrawTexture(new Rect(575, 486, img_medal_G.width, img_medal_G.height), img_medal_G);
					break;
				}

			// Next is guarded like the grid buttons; its tween ends by switching to End2 with a
			// null payload.
			if (GUI.Button(game_bt_next.rect, string.Empty, bt_next) && buttonFlag == false)
			{
				manager.Play_Bt_Next();
				buttonFlag = true;
				
				LeanTween.scale(game_bt_next, new Vector2(game_bt_next.width, game_bt_next.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(game_bt_next, new Vector2(game_bt_next.rect.x + game_bt_next.rect.width * 0.125f, game_bt_next.rect.y + game_bt_next.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(OnComplete_SwitchState, new object[]{Estado_De_Jogo.End2, null});
			}
		}
		if (manager.game_state == Estado_De_Jogo.End2) 
		{
			// The final picture is scaled to fit end_background_Rect while keeping its aspect;
			// Animate_End2 tweens this rectangle's alpha.
			GUI.DrawTexture(end_background_Rect.rect, manager.imagem_win_puzzle ,ScaleMode.ScaleToFit);
			
			lb_current_time.fontSize = 70;
			GUI.Label(new Rect(817, 14, lb_current_time.normal.background.width + 60, lb_current_time.normal.background.height), string.Empty + Parse_Time(counter_clock), lb_current_time);
			
			if (GUI.Button(backRect.rect, string.Empty, bt_back_game))
			{
				print ("2");
				// Back-to-menu button.
				LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic);
				
				// Counts presses in PlayerPrefs under ad: a missing key starts at 0, a stored
				// value of 4 or more is replaced by Random.Range(1, 9), that is 1 to 8, and the
				// count then rises by one. Stored 3 becomes 4 and takes the direct path; stored 5
				// becomes 2 to 9, and only rolls of 1 or 2 end below 4.
				int adPlays;
				if (PlayerPrefs.HasKey("ad"))
				{
					adPlays = PlayerPrefs.GetInt("ad");
					if (adPlays >= 4)
						adPlays = UnityEngine.Random.Range(1,9);
				} else
					adPlays = 0;
				adPlays++;
				PlayerPrefs.SetInt("ad",adPlays);
				
				// The timed path needs a local-area network connection and a count below 4; it
				// sets adShowing and leaves the return to Difficulty to waitForAd or a resume in
				// OnApplicationPause. Otherwise the return is immediate, with no press tween
				// completing first.
				if (Application.internetReachability.Equals(NetworkReachability.ReachableViaLocalAreaNetwork) && adPlays < 4)
				{
					adShowing = true;
					StartCoroutine(waitForAd(3f));
					
				} else
				{
					adShowing = false;
					manager.Play_Bt_Back();
					OnComplete_SwitchState(new object[]{Estado_De_Jogo.Difficulty, null});
				}

			}
		}
		// Paused shows the clock and the full puzzle image at 800x800; its back button resumes
		// Playing rather than leaving.
		if (manager.game_state == Estado_De_Jogo.Paused)
		{
			lb_current_time.fontSize = 70;
			GUI.Label(new Rect(820, 14, lb_current_time.normal.background.width + 200, lb_current_time.normal.background.height), string.Empty + Parse_Time(counter_clock), lb_current_time);
			GUI.DrawTexture(new Rect(240, 0, 800, 800), manager.imagem_puzzle);
			
			// Update return to menu button.
			if (GUI.Button(backRect.rect, string.Empty, bt_back_game))
			{
				print ("3");
				manager.Play_Bt_Back();
				
				LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f),
				               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(OnComplete_SwitchState, new object[]{Estado_De_Jogo.Playing, null});
			}
		}
	}
	
	void OnApplicationQuit()
	{
		// Resets the counter on quit so the next session starts from 0.
		PlayerPrefs.SetInt("ad",0);
	}

	void OnApplicationPause(bool pauseStatus) {
		// Only a resume with adShowing still set returns to Difficulty.
		if (pauseStatus == false)
		{
			if (adShowing)
			{
				adShowing = false;
				manager.Play_Bt_Back();
				OnComplete_SwitchState(new object[]{Estado_De_Jogo.Difficulty, null});
			}
		}
	}

	/// <summary>
	/// Waits the given seconds before returning to Difficulty; it runs on this component, so
	/// StopAllCoroutines here also ends it.
	/// </summary>
	IEnumerator waitForAd(float time) 
	{
		yield return new WaitForSeconds(time);
		// A resume during the wait has already returned to Difficulty and cleared the flag.
		if (!adShowing)
			yield break;
		adShowing = false;
		manager.Play_Bt_Back();
		OnComplete_SwitchState(new object[]{Estado_De_Jogo.Difficulty, null});
	}

	/// <summary>
	/// Clears the press guard and replaces the back and grid LTRects with new objects at rest size,
	/// at positions that differ from Start's: the first easy button moves from 183,312 to 180,354.
	/// A tween still running on an old object no longer affects what OnGUI draws.
	/// </summary>
	public void Reset_Menu_Buttons()
	{
		buttonFlag  = false;
		backRect		 = new LTRect(18 , 652 ,128 ,128);
		menu_easy_bt1_Rect		= new LTRect( 180 , 354 , bt_menu1.normal.background.width, bt_menu1.normal.background.height);
		menu_easy_bt2_Rect		= new LTRect( 180 , 484 , bt_menu4.normal.background.width, bt_menu4.normal.background.height);
		menu_easy_bt3_Rect		= new LTRect( 180 , 616 , bt_menu7.normal.background.width, bt_menu7.normal.background.height);
		menu_normal_bt1_Rect	= new LTRect( 508 , 354 , bt_menu2.normal.background.width, bt_menu2.normal.background.height);
		menu_normal_bt2_Rect	= new LTRect( 508 , 484 , bt_menu5.normal.background.width, bt_menu5.normal.background.height);
		menu_normal_bt3_Rect	= new LTRect( 508 , 616 , bt_menu8.normal.background.width, bt_menu8.normal.background.height);
		menu_hard_bt1_Rect		= new LTRect( 834 , 354 , bt_menu3.normal.background.width, bt_menu3.normal.background.height);
		menu_hard_bt2_Rect		= new LTRect( 834 , 484 , bt_menu6.normal.background.width, bt_menu6.normal.background.height);
		menu_hard_bt3_Rect		= new LTRect( 834 , 616 , bt_menu9.normal.background.width, bt_menu9.normal.background.height);
	}
	
	/// <summary>
	/// Draws the playing overlay: half-size logo, the tilted kimboy image, three medals with
	/// labels, the clock, a help button and a back button. OnGUI sets GUI.enabled and GUI.color
	/// around the call, which is how End shows it inert.
	/// </summary>
	private void Draw_Game() 
	{
		// Draw menu/credits.
		GUI.DrawTexture(new Rect(-15, -70, img_logo.width/2, img_logo.height/2), img_logo);
		
		//start rotating	
		GUIUtility.RotateAroundPivot(30f, Vector2.zero);

		// Drawn at 80% size under a 30-degree turn about the layout origin; the next line rebuilds
		// the matrix so the medals and buttons are not tilted.
		GUI.DrawTexture (new Rect(90, 50, kimboy.width/1.25f, kimboy.height/1.25f), kimboy);		

		GUI.matrix = Matrix4x4.TRS(s_controlador_sliding_puzzle.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_sliding_puzzle.ratioScale, s_controlador_sliding_puzzle.ratioScale , 1f));			

		GUI.DrawTexture(new Rect(852+258, 466-96, img_medal_B.width, img_medal_B.height), img_medal_B);
		GUI.DrawTexture(new Rect(852+150, 466-148, img_medal_S.width, img_medal_S.height), img_medal_S);
		GUI.DrawTexture(new Rect(852+41, 466-214, img_medal_G.width, img_medal_G.height), img_medal_G);
		
		float medalG = 0f;
		float medalS = 0f;
		float medalB = 0f;
		// Levels 1, 2 and 3 are shifted to 0, 1 and 2 before the cast to Dificuldade; a level
		// matching none of the cases leaves all three values at 0. Index 0 of each highscore array
		// is read as gold, 1 as silver and 2 as bronze.
		switch ((Dificuldade)(manager.level-1)) 
		{
			case (Dificuldade.Easy):
				medalG = manager.highscore_easy[0];
				medalS = manager.highscore_easy[1];
				medalB = manager.highscore_easy[2];
				break;
			case (Dificuldade.Medium):
				medalG = manager.highscore_medium[0];
				medalS = manager.highscore_medium[1];
				medalB = manager.highscore_medium[2];
				break;
			case (Dificuldade.Hard):
				medalG = manager.highscore_hard[0];
				medalS = manager.highscore_hard[1];
				medalB = manager.highscore_hard[2];
				break;
		}
		
		{
			// All three medal labels share one size: medal_time_size scaled by DPIRATIO and
			// truncated.
			lb_medalB.fontSize = (int)(medal_time_size * s_controlador_sliding_puzzle.DPIRATIO);
			lb_medalG.fontSize = lb_medalB.fontSize;
			lb_medalS.fontSize = lb_medalB.fontSize;
		}
		// These labels pass empty text, so only their style backgrounds are drawn.
		GUI.Label(new Rect(852+258, 466-96+120, lb_medalB.normal.background.width, lb_medalB.normal.background.height), string.Empty, lb_medalB);
		GUI.Label(new Rect(852+150, 466-30, lb_medalS.normal.background.width, lb_medalS.normal.background.height), string.Empty, lb_medalS);
		GUI.Label(new Rect(852+40 , 466-126, lb_medalG.normal.background.width, lb_medalG.normal.background.height), string.Empty, lb_medalG);
		
		lb_current_time.fontSize = 70;
		GUI.Label(new Rect(817, 14, lb_current_time.normal.background.width + 60 , lb_current_time.normal.background.height), string.Empty + Parse_Time(counter_clock), lb_current_time);
		
		// Help button.
		if (manager.game_state != Estado_De_Jogo.Paused && GUI.Button(new Rect(1113, 652, bt_help_game.normal.background.width, bt_help_game.normal.background.height), string.Empty, bt_help_game))
		{
			manager.Play_Bt_Help();
			
			StartCoroutine(manager.SwitchState(Estado_De_Jogo.Paused, null));
		}
		
		GUI.matrix = Matrix4x4.TRS(s_controlador_sliding_puzzle.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_sliding_puzzle.ratioScale, s_controlador_sliding_puzzle.ratioScale , 1f));			
		
		// Forced return to menu button.
		if (GUI.Button(backRect.rect, string.Empty, bt_back_game))
		{
			// The reset comes before the tweens so they act on the fresh backRect object; the
			// move's callback returns to Difficulty, and OnComplete_SwitchState resets the buttons
			// once more.
			manager.Play_Bt_Back();
			Reset_Menu_Buttons();
			
			LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeOutElastic);
			LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f),
			               0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(OnComplete_SwitchState, new object[]{Estado_De_Jogo.Difficulty, null});
		}
	}
	
	/// <summary>
	/// Formats seconds as MM:SS by turning the fractional part of the minutes back into seconds and
	/// zero-padding values under 10; 125.7 s gives minutes 2.095 and seconds 5.7, so 02:05. Minutes
	/// are not capped: 6000 s prints 100:00.
	/// </summary>
	string Parse_Time(float total_seconds)
	{
		float minutes = total_seconds/60f;
		float seconds = (minutes - ((int)minutes)) * 60f;
		
		return string.Empty  + ((((int)minutes) > 9) ? string.Empty  + ((int)minutes) : "0" + ((int)minutes)) + ":" + 
			((((int)seconds) > 9) ? string.Empty  + ((int)seconds) : "0" + ((int)seconds));
	}

	#endregion
}
