/*
 * Draws the immediate-mode GUI of a multiple-choice quiz and turns each press into a call on the
 * s_controlador_qna manager. Every OnGUI pass sets one scaling matrix and then branches on
 * manager.game_state: splash, the chosen level's loading image, the difficulty menu with its
 * login, score, warning and loading pop-ups, the question screen, the answered pop-up and the end
 * screen. Menu and next buttons shrink through LeanTween tweens on LTRect fields, and the
 * completion callback is what calls manager.SwitchState; buttonFlag blocks further presses until
 * Reset_Menu_Buttons or a pop-up clears it. Awake applies the Portuguese textures, while labels
 * read the "languageChanged" PlayerPrefs value on every frame. On the end screen an "ad" counter
 * kept in PlayerPrefs decides whether to leave at once or wait for an ad first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class s_controlador_qna_gui : MonoBehaviour {

	//--------------------------------- Public attributes
	public int correct_font_size = 40;
	public int next_question_font_size = 40;

	/// <summary>
	/// Copied into lb_progress_menu.fontSize, after DPIRATIO scaling, on every frame the menu is
	/// drawn.
	/// </summary>
	public int menu_progress_font_size = 40;
	public int game_num_pergunta_font_size = 40;
	public int end_num_respostas_font_size = 40;
	public int end_pontos_font_size = 20;
	public int game_pergunta_font_size = 40;
	/// <summary>
	/// Draw_Game sets this to 28 on every frame before scaling it into bt_game_answer, so a value
	/// set in the inspector does not last past the first question frame.
	/// </summary>
	public int game_resposta_font_size = 40;

	/// <summary>
	/// Drawn by Draw_Game behind the question screen, at 1/1.25 of its size, inside a -30 degree
	/// rotation about the GUI origin.
	/// </summary>
	public Texture kimboy;
	/// <summary>
	/// Stretched across the screen under a translucent GUI.color to dim whatever lies under a
	/// pop-up: 0.85 alpha for the menu pop-ups and 0.5 for the answer pop-up.
	/// </summary>
	public Texture2D black;
	public GUIStyle lb_progress_menu;

	//Textures
	public Texture2D splash_back;
	public Texture2D splash_back2;
	public Texture2D splash_back3;
	public Texture2D splash_icon;
	public Texture2D splash_icon_PT;
	public Texture2D splash_icon_ES;
	public Texture2D img_valtabex_logo;
	public Texture2D img_logo_menu;
	public Texture2D img_logo_game_C;
	public Texture2D img_logo_game_B;
	public Texture2D img_logo_game_A;
	public Texture2D img_logo_game_S;

	/// <summary>
	/// Chosen again on every Draw_Game pass from the four per-level logos, then drawn at 1/2.5 of
	/// its size.
	/// </summary>
	private Texture2D img_logo_game_aux;

	/// <summary>
	/// Set per level in Draw_Game together with the logo choice.
	/// </summary>
	private Texture2D img_game_nivel_aux;

	//Background Textures
	public Texture2D bt_menu_difficulty_C;
	public Texture2D bt_menu_difficulty_C_PT;
	public Texture2D bt_menu_difficulty_C_ES;

	public Texture2D bt_menu_difficulty_B;
	public Texture2D bt_menu_difficulty_B_PT;
	public Texture2D bt_menu_difficulty_B_ES;

	public Texture2D bt_menu_difficulty_A;
	public Texture2D bt_menu_difficulty_A_PT;
	public Texture2D bt_menu_difficulty_A_ES;

	public Texture2D bt_menu_difficulty_S;
	public Texture2D bt_menu_difficulty_S_PT;
	public Texture2D bt_menu_difficulty_S_ES;

	/// <summary>
	/// Drawn full size at (128, 222) while the state is Loading_Playing. The language setters point
	/// these at the same images as img_game_nivel_*.
	/// </summary>
	public Texture2D img_splash_difficulty_C;
	public Texture2D img_splash_difficulty_B;
	public Texture2D img_splash_difficulty_A;
	public Texture2D img_splash_difficulty_S;

	/// <summary>
	/// One style shared by all four menu buttons. Its normal.background is swapped before each
	/// GUI.Button call, so each button draws its own picture.
	/// </summary>
	public GUIStyle bt_menu_difficulty;
	public GUIStyle lb_end_points;
	public GUIStyle lb_game_question;
	public GUIStyle lb_dino_font;
	/// <summary>
	/// A level button sets normal.background from bt_answer_*, and Draw_Game sets the pressed
	/// (active) state per level. Answer button sizes come from this background texture.
	/// </summary>
	public GUIStyle bt_game_answer;
	// The answer button's own pressed look, put back on levels C and B after A or S replaced it.
	GUIStyleState bt_game_answer_active;
	public GUIStyle bt_game_next_correct;
	public GUIStyle bt_game_next_wrong;
	public GUIStyle bt_game_back;
	public GUIStyle lb_game_num_pergunta;
	public GUIStyle lb_game_dif;
	public Texture2D img_game_popup_background;
	public Texture2D img_game_popup_shadow2;
	public Texture2D img_game_popup_icon_correct;
	public Texture2D img_game_popup_icon_wrong;

	//Niveis
	public Texture2D img_game_nivel_C;
	public Texture2D img_game_nivel_C_PT;
	public Texture2D img_game_nivel_C_ES;
	public Texture2D img_game_nivel_B;
	public Texture2D img_game_nivel_B_PT;
	public Texture2D img_game_nivel_B_ES;
	public Texture2D img_game_nivel_A;
	public Texture2D img_game_nivel_A_PT;
	public Texture2D img_game_nivel_A_ES;
	public Texture2D img_game_nivel_S;
	public Texture2D img_game_nivel_S_PT;
	public Texture2D img_game_nivel_S_ES;

	public Texture2D img_game_num_pergunta_C;
	public Texture2D img_game_num_pergunta_B;
	public Texture2D img_game_num_pergunta_A;
	public Texture2D img_game_num_pergunta_S;

	//Respostas
	public Texture2D bt_answer_C;
	public Texture2D bt_answer_B;
	public Texture2D bt_answer_A;
	public Texture2D bt_answer_S;

	/// <summary>
	/// Holds game_state, the current level (nivel), userID, username, highscores and the sound
	/// calls. Every screen decision in this class reads from it.
	/// </summary>
	public s_controlador_qna manager;
	public Texture2D img_end_points;



	/// <summary>
	/// Read by the Answered branch and Draw_PopUp to pick the headline text, its colour, the pop-up
	/// icon and the style of the next button.
	/// </summary>
	public bool answered_correct;

	//Rects
	private LTRect backRect;
	private LTRect  menu_logo_Rect;
	private LTRect loading_menu_back_Rect;
	private LTRect loading_menu_icon_Rect;
	private LTRect loading_game_back_Rect;
	private LTRect loading_game_icon_Rect;
	private LTRect menu_bt1_Rect;
	private LTRect menu_bt2_Rect;
	private LTRect menu_bt3_Rect;
	private LTRect menu_bt4_Rect;
	private LTRect game_bt_next;
	private LTRect loading_game_dif1_Rect;

	private LTRect end_shadow_Rect;
	private LTRect answer_Rect;
	private LTRect answer_icon_Rect;

	//BackGround
	private GameObject background_Parent;
	public GameObject back_tile_prefab;

	/// <summary>
	/// Set when a press starts a shrink tween, so a second button cannot start another transition
	/// before the first callback runs. GUI.Button is evaluated before the flag, so buttons still
	/// draw while it is set.
	/// </summary>
	private bool buttonFlag = false;

	public Color color_back;
	public Color colortest;

	/// <summary>
	/// Rotation in degrees, advanced by Animate_Victory and used by Draw_PopUp to spin the
	/// end-screen shadow.
	/// </summary>
	private float animRot;
	private bool showLogin = false;
	private bool showScores = false;
	private bool showWarning = false;
	public bool showLoading = false;
	/// <summary>
	/// Level kept while the logged-out warning is shown, so that pressing OK can load it.
	/// </summary>
	private Nivel_QnA level_to_load;
	private bool showFinalScores = false;

    /// <summary>
    /// True from the moment waitForAd starts until the wait or an application resume completes the
    /// end flow, whichever comes first.
    /// </summary>
    private bool adShowing = false;


    //Login pop-up
    private string username = string.Empty;
    private string email = string.Empty;
    public GUIStyle bt_login;
    public GUIStyle bt_score;
    public GUIStyle bt_menu_cancel;
    public GUIStyle bt_menu_ok;
    public Texture2D img_pop_back;
    public GUIStyle lb_pop_text;
    public GUIStyle lb_text_input;
	private LTRect buttonLoginRect;
	private LTRect buttonScoreRect;

	//Timer
	public float counter_clock = 0;
	public GUIStyle lb_timer;

	//INIT
	public void setPortuguese(){
		bt_menu_difficulty_C=bt_menu_difficulty_C_PT;
		bt_menu_difficulty_B=bt_menu_difficulty_B_PT;
		bt_menu_difficulty_A=bt_menu_difficulty_A_PT;
		bt_menu_difficulty_S=bt_menu_difficulty_S_PT;

		img_game_nivel_C = img_game_nivel_C_PT;
		img_splash_difficulty_C = img_game_nivel_C_PT;

		img_game_nivel_B = img_game_nivel_B_PT;
		img_splash_difficulty_B = img_game_nivel_B_PT;

		img_game_nivel_A = img_game_nivel_A_PT;
		img_splash_difficulty_A = img_game_nivel_A_PT;

		img_game_nivel_S = img_game_nivel_S_PT;
		img_splash_difficulty_S = img_game_nivel_S_PT;

		splash_icon = splash_icon_PT;

		img_logo_menu = splash_icon_PT;
		img_logo_game_C = splash_icon;
		img_logo_game_B = splash_icon;
		img_logo_game_A = splash_icon;
		img_logo_game_S = splash_icon;
		img_game_popup_icon_correct = splash_icon;
		img_game_popup_icon_wrong = splash_icon;

	}

	/// <summary>
	/// Does the same swap as setPortuguese using the Spanish textures. img_logo_menu is read from
	/// splash_icon only after splash_icon has been changed, so the menu logo also becomes the
	/// Spanish icon.
	/// </summary>
	public void setSpanish(){

		bt_menu_difficulty_C= bt_menu_difficulty_C_ES;
		bt_menu_difficulty_B= bt_menu_difficulty_B_ES;
		bt_menu_difficulty_A= bt_menu_difficulty_A_ES;
		bt_menu_difficulty_S= bt_menu_difficulty_S_ES;

		img_game_nivel_C = img_game_nivel_C_ES;
		img_splash_difficulty_C = img_game_nivel_C_ES;

		img_game_nivel_B = img_game_nivel_B_ES;
		img_splash_difficulty_B = img_game_nivel_B_ES;

		img_game_nivel_A = img_game_nivel_A_ES;
		img_splash_difficulty_A = img_game_nivel_A_ES;

		img_game_nivel_S = img_game_nivel_S_ES;
		img_splash_difficulty_S = img_game_nivel_S_ES;

		splash_icon = splash_icon_ES;

		img_logo_menu = splash_icon;
		img_logo_game_C = splash_icon;
		img_logo_game_B = splash_icon;
		img_logo_game_A = splash_icon;
		img_logo_game_S = splash_icon;
		img_game_popup_icon_correct = splash_icon;
		img_game_popup_icon_wrong = splash_icon;
	}
	/// <summary>
	/// Runs before Start, so the textures whose sizes Start measures (splash_icon, img_logo_menu)
	/// are already the Portuguese ones.
	/// </summary>
	public void Awake(){
		setPortuguese ();
	}

    void Start()
    {
        
		// Kept so that levels C and B can restore the pressed look after A or S have set it to the
		// hover state.
		bt_game_answer_active = bt_game_answer.active;
		//Setting starting rects
		backRect = new LTRect (18, 652, 128, 128);
		answer_Rect = new LTRect (125, 139, img_game_popup_background.width, img_game_popup_background.height);
		answer_icon_Rect = new LTRect (301, 78, 728, 291);
		loading_menu_back_Rect = new LTRect (388, 560, splash_back.width, splash_back.height);
		// The icon rect is sized at 1.25 times the icon texture, read after Awake has swapped in
		// the language icon.
		loading_menu_icon_Rect = new LTRect (0, 100, splash_icon.width * 1.25f, splash_icon.height * 1.25f);

		loading_game_back_Rect = new LTRect (388, 560, splash_back.width, splash_back.height);
		loading_game_icon_Rect = new LTRect (894, 18, 385, 157);
		loading_game_dif1_Rect = new LTRect (128, 272, 1024, 256);

		menu_logo_Rect =  new LTRect(300, 50, img_logo_menu.width/1.5f, img_logo_menu.height/1.5f);
		//Hide on start
		loading_menu_back_Rect.alpha = 0f;
		loading_menu_icon_Rect.alpha = 0f;
		menu_bt1_Rect = new LTRect (83, 351, 256, 256);
		menu_bt2_Rect = new LTRect (369, 351, 256, 256);
		menu_bt3_Rect = new LTRect (653, 351, 256, 256);
		menu_bt4_Rect = new LTRect (940, 351, 256, 256);
		game_bt_next = new LTRect (854, 468, 256, 256);

		buttonLoginRect = new LTRect (889, 652, 256, 128);
		buttonScoreRect = new LTRect (1152, 652, 128, 128);

        //Splash Animation
		LeanTween.alpha (loading_menu_back_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_menu_icon_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);

		LeanTween.alpha (loading_menu_back_Rect, 0f, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_menu_icon_Rect, 0f, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutQuint);

		// Converts RGB 203, 209, 147 from bytes to the 0–1 range that Color expects.
		Camera.main.backgroundColor = new Color (203f / 255f, 209f / 255f, 147f / 255f);


		end_shadow_Rect = new LTRect(-286,-526, img_game_popup_shadow2.width, img_game_popup_shadow2.height);

    }

    /// <summary>
    /// Resets both pop-up rects to transparent, then fades them to full alpha over 0.5 s. A caller
    /// would use this when the answer pop-up opens.
    /// </summary>
    public void Animate_Pop_Up()
    {
        answer_Rect.alpha = 0f;
        answer_icon_Rect.alpha = 0f;

        LeanTween.alpha(answer_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);
        LeanTween.alpha(answer_icon_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);
    }

	//-------------------------- Menu --------------------------
    public void Animate_Menu()
    {
        menu_logo_Rect.alpha = 0f;
        menu_bt1_Rect.alpha = 0f;
        menu_bt2_Rect.alpha = 0f;
        menu_bt3_Rect.alpha = 0f;
        menu_bt4_Rect.alpha = 0f;



        LeanTween.alpha(menu_logo_Rect, 1f, 1f).setDelay(0.01f).setEase(LeanTweenType.easeOutQuint);
        LeanTween.alpha(menu_bt1_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f, 1f)).setEase(LeanTweenType.easeOutQuint);
        LeanTween.alpha(menu_bt2_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f, 1f)).setEase(LeanTweenType.easeOutQuint);
        LeanTween.alpha(menu_bt3_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f, 1f)).setEase(LeanTweenType.easeOutQuint);
        LeanTween.alpha(menu_bt4_Rect, 1f, 1f).setDelay(UnityEngine.Random.Range(0f, 1f)).setEase(LeanTweenType.easeOutQuint);
    }

    /// <summary>
    /// Creates an empty parent object and a single instance of back_tile_prefab under it. The
    /// tile's prefab scale is multiplied by ratioScale and by 1.15 on x and y, and the tile is
    /// placed at the origin with z 0.
    /// </summary>
    private void Build_Background()
    {
        background_Parent = new GameObject("Back_Parent");
		GameObject instance_back = Instantiate(back_tile_prefab);
		instance_back.transform.localScale = new Vector3(s_controlador_qna.ratioScale * instance_back.transform.localScale.x * 1.15f, s_controlador_qna.ratioScale * instance_back.transform.localScale.y * 1.15f, 1f);

		instance_back.transform.position = Vector3.zero;
		instance_back.transform.position = new Vector3(instance_back.transform.position.x, instance_back.transform.position.y, 0f);

		instance_back.transform.parent = background_Parent.transform;
    }

	/// <summary>
	/// While the state is End, adds 3 degrees per second to animRot and wraps it below 360 (at 60
	/// fps that is 0.05 degrees per frame). Once the state changes, the loop exits and the rotation
	/// returns to 0.
	/// </summary>
	public IEnumerator Animate_Victory()
	{
        
		while (manager.game_state == Estado_de_Jogo_QnA.End)
		{
			animRot = animRot + Time.deltaTime * 3;
			if (animRot > 360)
			{
				animRot = animRot - 360;
			}

			yield return 0;
		}

		animRot = 0;
	}

    /// <summary>
    /// Scrolls the material's texture offset diagonally by deltaTime/35 per frame, so x goes from 0
    /// to 1 in about 35 s and then both axes snap back to zero. The loop never ends on its own, so
    /// it runs until the coroutine is stopped or its owner is destroyed.
    /// </summary>
    private IEnumerator Animate_Background(Material material)
    {
        while(true)
        {
            material.mainTextureOffset = material.mainTextureOffset + new Vector2(Time.deltaTime / 35f, Time.deltaTime/ 35f);
            
            if(material.mainTextureOffset.x >= 1f)
            {
                material.mainTextureOffset = Vector2.zero;
            }

            yield return 0;
        }
    }

    //------------------------- Jogo ---------------------------
    public void Animate_Loading()
    {
		loading_game_back_Rect.alpha = 0f;
		loading_game_icon_Rect.alpha = 0f;
		loading_game_dif1_Rect.alpha = 0f;


		LeanTween.alpha (loading_game_back_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_game_icon_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);

		LeanTween.alpha (loading_game_back_Rect, 0f, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_game_icon_Rect, 0f, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_game_dif1_Rect, 1f, 0.5f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.alpha (loading_game_dif1_Rect, 0f, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutQuint);

    }

    /// <summary>
    /// Called with the level as a boxed object once it is chosen; it hands that level to
    /// the manager and restores the menu buttons so the next menu visit starts unpressed.
    /// </summary>
    private void Load_Game_Level(object param)
    {
        
		// SwitchState is the manager's coroutine but it is started on this MonoBehaviour, so it
		// only keeps running while this component is active. Reset_Menu_Buttons runs right after
		// starting it and does not wait for it to finish.
		StartCoroutine(manager.SwitchState(Estado_de_Jogo_QnA.Loading_Playing, param));

        Reset_Menu_Buttons();
    }

    /// <summary>
    /// A level chosen while logged out first warns that its score will not be kept.
    /// </summary>
    private void Choose_Level(object param)
    {
        // The level arrives boxed, because setOnComplete passes its argument as object, so it is
        // unboxed to Nivel_QnA before it is stored. Resetting the buttons clears buttonFlag and
        // restores the shrunken button behind the warning.
        if (manager.userID == -1)
        {
            level_to_load = (Nivel_QnA)param;
            showWarning = true;
            Reset_Menu_Buttons();
            return;
        }
        Load_Game_Level(param);
    }

    /// <summary>
    /// Shows the loading pop-up while the high scores are fetched, then the scores.
    /// </summary>
    private IEnumerator Show_Highscores()
    {
        // Setting showLoading disables the menu controls and draws the loading pop-up while the
        // request runs. Five entries are requested, which matches the five rows that ShowScore
        // draws.
        showLoading = true;
        yield return StartCoroutine(manager.Get_Highscores(manager.quiz_name, 5));
        showLoading = false;
        showScores = true;
    }

    /// <summary>
    /// Creates new LTRects instead of editing the old ones. This drops any size and position left
    /// by a press tween. The values match the ones Start uses.
    /// </summary>
    private void Reset_Menu_Buttons()
    {
        buttonFlag = false;
        backRect = new LTRect(18, 652, 128, 128);
        menu_bt1_Rect = new LTRect(83, 351, 256, 256);
        menu_bt2_Rect = new LTRect(369, 351, 256, 256);
        menu_bt3_Rect = new LTRect(653, 351, 256, 256);
        menu_bt4_Rect = new LTRect(940, 351, 256, 256);
        game_bt_next = new LTRect(854, 468, 256, 256);
    }

    void Update()
    {
        // On Android, holding Home sets the ad counter back to 0. GetKey reports true on every
        // frame the key is held.
        if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Home))
        {
			PlayerPrefs.SetInt("ad", 0);
            return;
        }
    }

    //GUI
    void OnGUI()
    {
        // Translates by aspectCorrect and scales uniformly by ratioScale, so every literal
        // rectangle below is in the fixed virtual layout. Both Draw_PopUp and Draw_Game restore
        // this matrix after they rotate.
        GUI.matrix = Matrix4x4.TRS(s_controlador_qna.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_qna.ratioScale, s_controlador_qna.ratioScale, 1f));

        //Splash Screen
        if (manager.game_state == Estado_de_Jogo_QnA.Instructions)
        {
            GUI.DrawTexture(new Rect(300, 500, splash_back.width / 1.5f, splash_back.height / 1.5f), splash_back);
            GUI.DrawTexture(new Rect(950, 400, splash_back2.width / 1.25f, splash_back2.height / 1.25f), splash_back2);
            GUI.DrawTexture(new Rect(-100, 400, splash_back3.width / 1.25f, splash_back3.height / 1.25f), splash_back3);
            GUI.DrawTexture(new Rect(150, 100, splash_icon.width, splash_icon.height), splash_icon);
            GUI.DrawTexture(new Rect(1000, 7, 282, 140), img_valtabex_logo);
        }

        // Draws the chosen level's image first, then the decorative splash textures and the logo
        // on top of it.
        if (manager.game_state == Estado_de_Jogo_QnA.Loading_Playing)
        {
            switch (manager.nivel.dificuldade)
            {

                case Nivel_QnA.C:
                    GUI.DrawTexture(new Rect(128, 222, img_splash_difficulty_C.width, img_splash_difficulty_C.height), img_splash_difficulty_C);
                    break;

                case Nivel_QnA.B:
                    GUI.DrawTexture(new Rect(128, 222, img_splash_difficulty_B.width, img_splash_difficulty_B.height), img_splash_difficulty_B);
                    break;

                case Nivel_QnA.A:
                    GUI.DrawTexture(new Rect(128, 222, img_splash_difficulty_A.width, img_splash_difficulty_A.height), img_splash_difficulty_A);
                    break;

                case Nivel_QnA.S:
                    GUI.DrawTexture(new Rect(128, 222, img_splash_difficulty_S.width, img_splash_difficulty_S.height), img_splash_difficulty_S);
                    break;
            }
			
            GUI.DrawTexture(new Rect(300, 500, splash_back.width / 1.5f, splash_back.height / 1.5f), splash_back);
            GUI.DrawTexture(new Rect(950, 400, splash_back2.width / 1.25f, splash_back2.height / 1.25f), splash_back2);
            GUI.DrawTexture(new Rect(-100, 400, splash_back3.width / 1.25f, splash_back3.height / 1.25f), splash_back3);

            GUI.DrawTexture(new Rect(1000, 7, 282, 140), img_valtabex_logo);
        }

        //Menu -> Dificulty Select
        if (manager.game_state == Estado_de_Jogo_QnA.Difficulty)
        {
            // Keeping the clock at 0 while the menu is shown means each level's timer starts from
            // zero.
            counter_clock = 0;

            // Disables the menu controls while any pop-up is open. Each pop-up method sets
            // GUI.enabled back to true for its own controls.
            if (showLogin || showScores || showFinalScores || showWarning || showLoading)
            {
                GUI.enabled = false;
            }
            else
            {
                GUI.enabled = true;
            }
            GUI.DrawTexture(menu_logo_Rect.rect, img_logo_menu);
            GUI.DrawTexture(new Rect(1000, 7, 282, 140), img_valtabex_logo);

            lb_progress_menu.fontSize = (int) (menu_progress_font_size * s_controlador_qna.DPIRATIO);

            bt_menu_difficulty.normal.background = bt_menu_difficulty_C;
            // The empty string and the background swapped in above make the button a plain
            // picture.
            if (GUI.Button(menu_bt1_Rect.rect, string.Empty, bt_menu_difficulty) && !buttonFlag)
            {
                print("------------ 1 -----------");
                manager.Play_Bt_Menu();
                // Sets the answer button background here so the question screen is drawn in this
                // level's colours.
                bt_game_answer.normal.background = bt_answer_C;
                buttonFlag = true;
                // The press animation scales the rect to 75% and moves it by 12.5% of its size,
                // which keeps its centre in place. For example, a 256 button at x 83 becomes 192
                // wide at x 115. After 0.25 s Choose_Level receives the level.
                LeanTween.scale(menu_bt1_Rect, new Vector2(menu_bt1_Rect.width, menu_bt1_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                LeanTween.move(menu_bt1_Rect, new Vector2(menu_bt1_Rect.rect.x + menu_bt1_Rect.rect.width * 0.125f, menu_bt1_Rect.rect.y + menu_bt1_Rect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(Choose_Level, Nivel_QnA.C);
            }

            bt_menu_difficulty.normal.background = bt_menu_difficulty_B;
            if (GUI.Button(menu_bt2_Rect.rect, string.Empty, bt_menu_difficulty) && !buttonFlag)
            {
                print("-------------- 2 ---------- ");
                manager.Play_Bt_Menu();
                bt_game_answer.normal.background = bt_answer_B;
                buttonFlag = true;
                LeanTween.scale(menu_bt2_Rect, new Vector2(menu_bt2_Rect.width, menu_bt2_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                LeanTween.move(menu_bt2_Rect, new Vector2(menu_bt2_Rect.rect.x + menu_bt2_Rect.rect.width * 0.125f, menu_bt2_Rect.rect.y + menu_bt2_Rect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(Choose_Level, Nivel_QnA.B);
            }

            bt_menu_difficulty.normal.background = bt_menu_difficulty_A;
            if (GUI.Button(menu_bt3_Rect.rect, string.Empty, bt_menu_difficulty) && !buttonFlag)
            {
                print("-------------- 3 ---------- ");
                manager.Play_Bt_Menu();
                bt_game_answer.normal.background = bt_answer_A;
                buttonFlag = true;
                LeanTween.scale(menu_bt3_Rect, new Vector2(menu_bt3_Rect.width, menu_bt3_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                LeanTween.move(menu_bt3_Rect, new Vector2(menu_bt3_Rect.rect.x + menu_bt3_Rect.rect.width * 0.125f, menu_bt3_Rect.rect.y + menu_bt3_Rect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(Choose_Level, Nivel_QnA.A);
            }

            bt_menu_difficulty.normal.background = bt_menu_difficulty_S;
            if (GUI.Button(menu_bt4_Rect.rect, string.Empty, bt_menu_difficulty) && !buttonFlag)
            {
                print("-------------- 4 ---------- ");
                manager.Play_Bt_Menu();
                bt_game_answer.normal.background = bt_answer_S;
                buttonFlag = true;
                LeanTween.scale(menu_bt4_Rect, new Vector2(menu_bt4_Rect.width, menu_bt4_Rect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                LeanTween.move(menu_bt4_Rect, new Vector2(menu_bt4_Rect.rect.x + menu_bt4_Rect.rect.width * 0.125f, menu_bt4_Rect.rect.y + menu_bt4_Rect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(Choose_Level, Nivel_QnA.S);
            }

            // This button does not check buttonFlag. It stores 1 under "InGame", and when its
            // shrink tween ends, OnComplete_LoadLevel loads the scene whose name it is given.
            if (GUI.Button(backRect.rect, string.Empty, bt_game_back))
            {
                manager.Play_Bt_Back();
                LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
				
				PlayerPrefs.SetInt("InGame",1);
                LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(OnComplete_LoadLevel, "cena_menu_minijogos");
            }

            if (GUI.Button(buttonLoginRect.rect, string.Empty, bt_login))
            {
                manager.Play_Bt_Menu();
                showLogin = true;
            }

            if (GUI.Button(buttonScoreRect.rect, string.Empty, bt_score))
            {
                manager.Play_Bt_Menu();
                // Starts the fetch as a coroutine, so the menu keeps drawing, with the loading
                // pop-up, while the request runs.
                StartCoroutine(Show_Highscores());
            }

            GUI.enabled = manager.username != string.Empty;




            // Re-evaluated here so that the pop-ups below start from a disabled GUI unless none of
            // them is open.
            if (showLogin || showScores || showWarning)
            {
                GUI.enabled = false;
            }
            else
            {
                GUI.enabled = true;
            }

            // Pop-ups drawn later in this order appear on top of the earlier ones.
            if (showLogin)
            {
                ShowLogin();
            }
            if (showScores)
            {
                ShowScore();
            }
            if (showWarning)
            {
                ShowWarning();
            }
            if (showFinalScores)
            {
                ShowFinalScores();
            }
            if (showLoading)
            {
                ShowLoading();
            }
        }

        //Game
        if (manager.game_state == Estado_de_Jogo_QnA.Playing)
        {
            Draw_Game();
        }

        // Draws the question screen with its controls disabled, so its answers cannot be pressed,
        // and then draws the enabled pop-up and next button over it.
        if (manager.game_state == Estado_de_Jogo_QnA.Answered)
        {
            GUI.enabled = false;
            GUI.color = new UnityEngine.Color(1f, 1f, 1f, 2f);
            Draw_Game();
            GUI.enabled = true;
            Draw_PopUp();
            // With a correct_font_size of 40 and a DPIRATIO of 1.5, the label gets size 60.
            lb_dino_font.fontSize = (int) (correct_font_size * s_controlador_qna.DPIRATIO);
            
            string resposta = string.Empty;

            UnityEngine.Color cor;
			// A "languageChanged" value of 1 selects Portuguese and 2 selects Spanish. Any other
			// value, including 0 from GetInt when the key is missing, selects English. A wrong
			// answer is shown in red (E1281D).
			if (answered_correct) {
				cor = Color.white;
				if (PlayerPrefs.GetInt("languageChanged") == 1) {
					resposta = "Correto!";
				} else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
					resposta = "¡Correcto!";
				} else 
					resposta = "Correct!";
				} else {
				cor = new Color32 (0xE1, 0x28, 0x1D, 0xFF);
				if (PlayerPrefs.GetInt ("languageChanged") == 1) {
					resposta = "Errado!";
				} else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
					resposta = "¡Errado!";
				}else
					resposta = "Wrong!";
			}
            
            
            lb_dino_font.normal.textColor =cor;
            GUI.Label(new Rect(405, 366, 500, 100), resposta, lb_dino_font);
            if (answered_correct)
            {
                // Both branches shrink the next button and then switch to Playing with a null
                // parameter. Only the button style depends on the answer.
                if (GUI.Button(game_bt_next.rect, string.Empty, bt_game_next_correct) && !buttonFlag)
                {
                    manager.Play_Bt_Next();
                    buttonFlag = true;
                    LeanTween.scale(game_bt_next, new Vector2(game_bt_next.width, game_bt_next.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                    LeanTween.move(game_bt_next, new Vector2(game_bt_next.rect.x + game_bt_next.rect.width * 0.125f, game_bt_next.rect.y + game_bt_next.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(OnComplete_SwitchState, new object[] { Estado_de_Jogo_QnA.Playing, null });
                }
            }
            else
            {
                if (GUI.Button(game_bt_next.rect, string.Empty, bt_game_next_wrong) && !buttonFlag)
                {
                    manager.Play_Bt_Next();
                    buttonFlag = true;
                    LeanTween.scale(game_bt_next, new Vector2(game_bt_next.width, game_bt_next.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                    LeanTween.move(game_bt_next, new Vector2(game_bt_next.rect.x + game_bt_next.rect.width * 0.125f, game_bt_next.rect.y + game_bt_next.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(OnComplete_SwitchState, new object[] { Estado_de_Jogo_QnA.Playing, null });
                }
            }
        }

        // The question screen is drawn disabled underneath. The end pop-up and its button stay
        // enabled unless the login, score or final-score pop-up is open.
        if (manager.game_state == Estado_de_Jogo_QnA.End)
        {
            GUI.enabled = false;
            GUI.color = new UnityEngine.Color(1f, 1f, 1f, 2f);
            Draw_Game();
			if (showLogin || showScores || showFinalScores)
            {
                GUI.enabled = false;
            }
            else
            {
                GUI.enabled = true;
            }
            Draw_PopUp();
            GUI.DrawTexture(new Rect(435, 490, img_end_points.width * 1.25f, img_end_points.height * 1.25f), img_end_points);
            GUI.color = Color.white;
            lb_end_points.fontSize = (int) (100f * s_controlador_qna.DPIRATIO);
            lb_end_points.normal.textColor = Color.white;
            // The score is always written out of 10, whatever the number of questions.
            GUI.Label(new Rect(545, 570, 200, 100), manager.nivel.total_certas + "/10", lb_end_points);
            lb_dino_font.fontSize = (int) (100f * s_controlador_qna.DPIRATIO);
            lb_dino_font.normal.textColor = Color.white;
			// The headline is only drawn when "languageChanged" is 1. It reads "Parabéns!" only
			// for a full 10 correct answers.
			if (PlayerPrefs.GetInt ("languageChanged") == 1) {
				if (manager.nivel.total_certas != 10) {
					GUI.Label (new Rect (400, 351, 500, 100), "Joga outra vez!", lb_dino_font);
				} else {
					GUI.Label (new Rect (400, 351, 500, 100), "Parabéns!", lb_dino_font);
				}
			}
            // This shrink tween has no completion callback. The exit decision below runs in the
            // same frame as the press.
            if (GUI.Button(game_bt_next.rect, string.Empty, bt_game_next_correct) && !buttonFlag)
            {
                LeanTween.scale(game_bt_next, new Vector2(game_bt_next.width, game_bt_next.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
                LeanTween.move(game_bt_next, new Vector2(game_bt_next.rect.x + game_bt_next.rect.width * 0.125f, game_bt_next.rect.y + game_bt_next.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack);

                int adControl;

                // A missing key starts the counter at 0. A stored value of 4 or more is replaced
                // by Random.Range(1, 9), which gives 1 to 8 because the integer upper bound is
                // exclusive. After the increment the saved value is between 1 and 9.
                if (PlayerPrefs.HasKey("ad"))
                {
                    adControl = PlayerPrefs.GetInt("ad");
                    if (adControl >= 4)
                    {
                        adControl = UnityEngine.Random.Range(1, 9);
                    }
                }
                else
                {
                    adControl = 0;
                }
                adControl++;
                PlayerPrefs.SetInt("ad", adControl);

				// Leaves at once when the device is not on a local-area network (Wi-Fi or cable)
				// or the counter has reached 4. Otherwise it waits. For example, a stored 2
				// becomes 3, so on Wi-Fi it waits; a stored 3 becomes 4, so it leaves at once.
				if (!Application.internetReachability.Equals(NetworkReachability.ReachableViaLocalAreaNetwork) || adControl >= 4)
                {
                    adShowing = false;
                    manager.Play_Bt_Next();
                    buttonFlag = true;

                    // A logged-in player first sees the final scores, whose OK button returns to
                    // Difficulty. Any other player goes straight back to the menu.
                    if (manager.userID != -1)
                    {
                        showFinalScores = true;
                    }
                    else
                    {
                        OnComplete_SwitchState(new object[] { Estado_de_Jogo_QnA.Difficulty, null });
                    }
                }
                else
                {
                    // Whichever ends first, the 3 s wait or an application resume, completes the
                    // end flow. The other then finds adShowing false and does nothing.
                    adShowing = true;
                    StartCoroutine(waitForAd(3f));
                }
            }


            if (showFinalScores)
            {
                ShowFinalScores();
            }
            if (showLoading)
            {
                ShowLoading();
            }
        }
    }




    /// <summary>
    /// Sets the ad counter back to 0 and records a quit under "quited".
    /// </summary>
    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("ad", 0);
        PlayerPrefs.SetInt("quited", 1);
    }

    /// <summary>
    /// Only a resume (pauseStatus false) does anything here. If the end flow was waiting for an ad,
    /// the resume completes it once and clears adShowing, so the pending waitForAd then stops
    /// early.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {

        }
        else
        {
            if (adShowing)
            {
                adShowing = false;
                manager.Play_Bt_Next();
                buttonFlag = true;

                if (manager.userID != -1)
                {
                    showFinalScores = true;
                }
                else
                {
                    OnComplete_SwitchState(new object[] { Estado_de_Jogo_QnA.Difficulty, null });
                }
                
            }
        }

    }

    /// <summary>
    /// After the given number of seconds, performs the same exit as the immediate path: plays the
    /// next sound, sets buttonFlag, and either shows the final scores or returns to Difficulty.
    /// </summary>
    IEnumerator waitForAd(float time)
    {
        yield return new WaitForSeconds(time);
        // A resume during the wait has already finished the flow and cleared the flag.
        if (!adShowing)
            yield break;
        adShowing = false;
        manager.Play_Bt_Next();
        buttonFlag = true;

        if (manager.userID != -1)
        {
            showFinalScores = true;
        }
        else
        {
            OnComplete_SwitchState(new object[] { Estado_de_Jogo_QnA.Difficulty, null });
        }
    }

    /// <summary>
    /// Re-enables the GUI for its own controls and clears buttonFlag, then draws the dimmed
    /// overlay, the panel and the two fields, limited to 14 and 30 characters. OK passes both
    /// fields to manager.Save_User as a coroutine, and Cancel only closes the pop-up. The typed
    /// text stays in the fields for the next time the pop-up opens.
    /// </summary>
    void ShowLogin()
    {
        GUI.enabled = true;
        buttonFlag = false;
        GUI.color = new UnityEngine.Color(1f, 1f, 1f, 0.85f);
        GUI.DrawTexture(new Rect(-160, -100, 1600, 1035), black);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(133, 114, 1024, 512), img_pop_back);
        GUI.DrawTexture(new Rect(220, 162, 256, 128), bt_login.normal.background);
        GUI.Label(new Rect(342, 300, 300, 100), "Nome:", lb_pop_text);
        // lb_text_input is shared by both fields and the score rows, so its font size is set again
        // before each field is drawn.
        lb_text_input.fontSize = 30;
        username = GUI.TextField(new Rect(513, 290, 512, 64), username, 14, lb_text_input);
        GUI.Label(new Rect(342, 365, 300, 100), "E-mail:", lb_pop_text);
        lb_text_input.fontSize = 23;
        email = GUI.TextField(new Rect(513, 366, 512, 64), email, 30, lb_text_input);

        if (GUI.Button(new Rect(954, 496, 128, 128), string.Empty, bt_menu_ok))
        {
            showLogin = false;
            manager.Play_Bt_Menu();
            StartCoroutine(manager.Save_User(username, email));
        }

        if (GUI.Button(new Rect(165, 496, 128, 128), string.Empty, bt_menu_cancel))
        {
            showLogin = false;
            manager.Play_Bt_No();
        }
    }

    /// <summary>
    /// Cancel only hides this pop-up. A Show_Highscores coroutine that is still running will clear
    /// showLoading and open the score pop-up when its request ends.
    /// </summary>
    void ShowLoading()
    {
		GUI.enabled = true;
		buttonFlag = false;
		GUI.color = new Color(1f, 1f, 1f, 0.85f);
		GUI.DrawTexture(new Rect(-160, -50, 1600, 900), black);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(133, 114, 1024, 512), img_pop_back);
		GUI.Label(new Rect(248, 292, 500, 200), "A carregar. Por favor aguarde...", lb_pop_text);

		if (GUI.Button(new Rect(954, 496, 128, 128), string.Empty, bt_menu_cancel))
		{
			showLoading = false;
			manager.Play_Bt_No();
		}
    }

	/// <summary>
	/// Draws five rows spaced 64 units apart, with row i at y 239 + 64·i (row 4 is at 495). Each
	/// entry is split at ';', taking index 0 as the name and index 1 as the points, so every entry
	/// is expected to contain a ';'. Rows without an entry stay blank.
	/// </summary>
	void ShowScore()
	{
		GUI.enabled = true;
		buttonFlag = false;
		GUI.color = new Color(1f, 1f, 1f, 0.85f);
		GUI.DrawTexture(new Rect(-160, -50, 1600, 900), black);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(133, 114, 1024, 512), img_pop_back);
		GUI.DrawTexture(new Rect(246, 162, 128, 128), bt_score.normal.background);
		GUI.Label(new Rect(487, 162, 300, 60), "Nome", lb_pop_text);
		GUI.Label(new Rect(724, 162, 300, 60), "Pontos", lb_pop_text);

		for(int i = 0; i < 5; i++)
		{
			GUI.Label(new Rect(397, 239 + 64 * i, 300, 64), string.Empty + (manager.highscores.Count > i ? manager.highscores[i].Split(';')[0] : string.Empty), lb_text_input);
			GUI.Label(new Rect(634, 239 + 64 * i, 300, 64), string.Empty + (manager.highscores.Count > i ? manager.highscores[i].Split(';')[1] : string.Empty), lb_text_input);
		}

		if (GUI.Button(new Rect(954, 496, 128, 128), string.Empty, bt_menu_ok))
		{
			showScores = false;
			manager.Play_Bt_No();
			showFinalScores = false;
		}
    }

    /// <summary>
    /// OK loads the stored level even though the player is not logged in. Cancel closes the warning
    /// and leaves the player on the menu.
    /// </summary>
    void ShowWarning()
    {

        GUI.enabled = true;
        buttonFlag = false;
        GUI.color = new UnityEngine.Color(1f, 1f, 1f, 0.85f);
        GUI.DrawTexture(new Rect(-160, -50, 1600, 900), black);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(133, 114, 1024, 512), img_pop_back);
        GUI.Label(new Rect(248, 292, 500, 200), "Não fez login.\r\nA sua pontuação não será registada.", lb_pop_text);

        if (GUI.Button(new Rect(954, 496, 128, 128), string.Empty, bt_menu_ok))
        {
            showWarning = false;
            manager.Play_Bt_Menu();
            Load_Game_Level(level_to_load);
        }

        if (GUI.Button(new Rect(165, 496, 128, 128), string.Empty, bt_menu_cancel))
        {
            showWarning = false;
            manager.Play_Bt_No();
        }
    }

    /// <summary>
    /// Shows the same five-row table as ShowScore. Its OK button also closes the score flags and
    /// switches the game back to Difficulty.
    /// </summary>
    void ShowFinalScores()
    {
        GUI.enabled = true;
        buttonFlag = false;
        GUI.color = new UnityEngine.Color(1f, 1f, 1f, 0.85f);
        GUI.DrawTexture(new Rect(-160, -50, 1600, 900), black);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(133, 114, 1024, 512), img_pop_back);
        GUI.DrawTexture(new Rect(246, 162, 128, 128), bt_score.normal.background);
        GUI.Label(new Rect(487, 162, 300, 60), "Nome", lb_pop_text);
        GUI.Label(new Rect(724, 162, 300, 60), "Pontos", lb_pop_text);

        for (int i = 0; i < 5; i++)
        {
            GUI.Label(new Rect(397, 239 + 64 * i, 300, 64), string.Empty + (manager.highscores.Count > i ? manager.highscores[i].Split(';')[0] : string.Empty), lb_text_input);
            GUI.Label(new Rect(634, 239 + 64 * i, 300, 64), string.Empty + (manager.highscores.Count > i ? manager.highscores[i].Split(';')[1] : string.Empty), lb_text_input);
        }

        if (GUI.Button(new Rect(954, 496, 128, 128), string.Empty, bt_menu_ok))
        {
            showScores = false;
            manager.Play_Bt_No();
            showFinalScores = false;
            OnComplete_SwitchState(new object[] { Estado_de_Jogo_QnA.Difficulty, null });
        }
    }

    /// <summary>
    /// param must be an object[] of {state, extra}.
    /// </summary>
    void OnComplete_SwitchState(object param)
    {
        // Expects a two-element array holding the target state and an extra parameter that is
        // passed on to SwitchState. The buttons are reset before the switch starts, so they are
        // unpressed when the new state draws.
        object[] state_and_param = (object[])param;
        Reset_Menu_Buttons();


        StartCoroutine(manager.SwitchState((Estado_de_Jogo_QnA)state_and_param[0], state_and_param[1]));
    }

    void OnComplete_LoadLevel(object param)
    {
        // param must be a string scene name. Application.LoadLevel loads that scene by name.
        Application.LoadLevel((string)param);
    }

    /// <summary>
    /// Dims the screen at 0.5 alpha. On End it rotates the shadow texture by animRot around the
    /// screen centre and then restores GUI.matrix, because RotateAroundPivot changes that matrix
    /// and the panel drawn next would otherwise be rotated too.
    /// </summary>
    void Draw_PopUp()
    {
        GUI.color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
        GUI.DrawTexture(new Rect(-160, -100, 1600, 1035), black);
        GUI.color = UnityEngine.Color.white;

        if (manager.game_state == Estado_de_Jogo_QnA.End)
        {
            GUI.color = colortest;
            GUIUtility.RotateAroundPivot(animRot, new Vector2(Screen.width / 2, Screen.height / 2));
            GUI.DrawTexture(new Rect(-160, -100, 1600, 900), img_game_popup_shadow2);

            
            GUI.matrix = Matrix4x4.TRS(s_controlador_qna.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_qna.ratioScale, s_controlador_qna.ratioScale, 1f));
            GUI.color = Color.white;
            GUI.DrawTexture(answer_Rect.rect, img_game_popup_background);




        }
        else
        {
            GUI.DrawTexture(answer_Rect.rect, img_game_popup_background);
        }


        // The end screen always shows the correct icon. During Answered the icon depends on
        // answered_correct.
        if (answered_correct || manager.game_state == Estado_de_Jogo_QnA.End)
        {
            GUI.DrawTexture(answer_icon_Rect.rect, img_game_popup_icon_correct);
        }
        else
        {
            GUI.DrawTexture(answer_icon_Rect.rect, img_game_popup_icon_wrong);
        }
    }

    /// <summary>
    /// Draws the rotated kimboy image and then restores the scaling matrix. It then picks the logo,
    /// difficulty label, number badge and pressed look for the level, and draws the timer,
    /// question, number, back button and up to six answer buttons.
    /// </summary>
    void Draw_Game()
    {
		GUIUtility.RotateAroundPivot(-30, Vector2.zero);
		GUI.DrawTexture(new Rect(500, 800, kimboy.width/1.25f, kimboy.height/1.25f), kimboy);
        GUI.matrix = Matrix4x4.TRS(s_controlador_qna.aspectCorrect, Quaternion.identity, new Vector3(s_controlador_qna.ratioScale, s_controlador_qna.ratioScale, 1f));
        string dificuldade_string = string.Empty;
        switch (manager.nivel.dificuldade)
        {
            case Nivel_QnA.C:
                img_logo_game_aux = img_logo_game_C;
                if (PlayerPrefs.GetInt("languageChanged") == 1)
                {
                    dificuldade_string = "Fácil";
                }
                else if (PlayerPrefs.GetInt("languageChanged") == 2)
                {
                    dificuldade_string = "Básico";
                }
                else
                    dificuldade_string = "Basic";
                img_game_nivel_aux = img_game_nivel_C;
                lb_game_num_pergunta.normal.background = img_game_num_pergunta_C;
                bt_game_answer.active = bt_game_answer_active;
                break;
            case Nivel_QnA.B:
                img_logo_game_aux = img_logo_game_B;
                if (PlayerPrefs.GetInt("languageChanged") == 1)
                {
                    dificuldade_string = "Normal";
                }
                else if (PlayerPrefs.GetInt("languageChanged") == 2)
                {
                    dificuldade_string = "Elemental";
                }
                else
                    dificuldade_string = "Elementary";
                img_game_nivel_aux = img_game_nivel_B;
                lb_game_num_pergunta.normal.background = img_game_num_pergunta_B;
                bt_game_answer.active = bt_game_answer_active;
                break;
            case Nivel_QnA.A:
                img_logo_game_aux = img_logo_game_A;
                if (PlayerPrefs.GetInt("languageChanged") == 1)
                {
                    dificuldade_string = "Avançado";
                }
                else if (PlayerPrefs.GetInt("languageChanged") == 2)
                {
                    dificuldade_string = "Avanzado";
                }
                else
                    dificuldade_string = "Advanced";

                

                img_game_nivel_aux = img_game_nivel_A;
                lb_game_num_pergunta.normal.background = img_game_num_pergunta_A;
                bt_game_answer.active = bt_game_answer.hover;
                break;
            case Nivel_QnA.S:
                img_logo_game_aux = img_logo_game_S;
                dificuldade_string = string.Empty;

				if (PlayerPrefs.GetInt("languageChanged") == 1)
				{
					dificuldade_string = "Difícil";
				}
				else if (PlayerPrefs.GetInt("languageChanged") == 2)
				{
					dificuldade_string = "Pro";
				}else
					dificuldade_string = "Pro";

                img_game_nivel_aux = img_game_nivel_S;
                lb_game_num_pergunta.normal.background = img_game_num_pergunta_S;

                bt_game_answer.active = bt_game_answer.hover;
                break;
                
        }

        // The question number badge uses a fixed size of 120 before DPIRATIO scaling, not
        // game_num_pergunta_font_size.
        lb_game_num_pergunta.fontSize = (int) (120f * s_controlador_qna.DPIRATIO);

        GUI.DrawTexture(new Rect(30, 60, img_logo_game_aux.width / 2.5f, img_logo_game_aux.height / 2.5f), img_logo_game_aux);
        GUI.Label(new Rect(420, 50, 500, 100), dificuldade_string, lb_game_dif);
        GUI.Label(new Rect(900, 14, lb_timer.normal.background.width-15, lb_timer.normal.background.height), " " + Parse_Time(counter_clock), lb_timer);
        lb_game_question.fontSize = (int) (40f * s_controlador_qna.DPIRATIO);
        // The label's height is the style background's height plus 40, which leaves room for
        // longer questions.
        GUI.Label(new Rect(108, 210, lb_game_question.normal.background.width, lb_game_question.normal.background.height + 40), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].texto, lb_game_question);
        // The int addition runs before the concatenation, so a pergunta_activa of 0 is shown as
        // "1".
        GUI.Label(new Rect(984, 260, lb_game_num_pergunta.normal.background.width * 0.8f, lb_game_num_pergunta.normal.background.height * 0.8f), manager.nivel.pergunta_activa + 1 + string.Empty, lb_game_num_pergunta);

        int x_offset = 0;
        int y_offset = 0;

        // Resets the buttons first and then shrinks the new backRect. The completion callback then
        // returns the game to Difficulty.
        if (GUI.Button(backRect.rect, string.Empty, bt_game_back))
        {
            manager.Play_Bt_Back();

            Reset_Menu_Buttons();
            LeanTween.scale(backRect, new Vector2(backRect.width, backRect.height) * 0.75f, 0.25f).setEase(LeanTweenType.easeInBack);
            LeanTween.move(backRect, new Vector2(backRect.rect.x + backRect.rect.width * 0.125f, backRect.rect.y + backRect.rect.height * 0.125f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(OnComplete_SwitchState, new object[] { Estado_de_Jogo_QnA.Difficulty, null });
        }

        // Any level above C moves the first column 255 units left to make room
        // for a second column at x 643.
        if (manager.nivel.dificuldade > Nivel_QnA.C)
        {
            x_offset = -255;
        }

        game_resposta_font_size = 28;
        bt_game_answer.fontSize = (int) (game_resposta_font_size * s_controlador_qna.DPIRATIO);

        // Answers 0 and 1 are always drawn, at y 445 and 556. Their x is 379 on level C and 124 on
        // the other levels. Each button is 1/1.25 of the background width and 1.25 of its height.
        if (GUI.Button(new Rect(379 + x_offset, 445, bt_game_answer.normal.background.width/1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[0], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[0]);
        }

        if (GUI.Button(new Rect(379 + x_offset, 556, bt_game_answer.normal.background.width/1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[1], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[1]);
        }
        // Each count check returns before the next index is read, so a question with fewer answers
        // draws only the buttons it has.
        if (manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas.Count < 3)
        {
            return;
        }

        // With Nivel_QnA ordered C, B, A, S, as the comparisons here treat it, answer 2 lands at
        // (643, 445) on B, at (379, 668) on A and C, and at (124, 668) on S, where the -255 offset
        // is still in effect.
        if (manager.nivel.dificuldade == Nivel_QnA.B)
        {
            x_offset = 264;
            y_offset = -223;
        }
        else if (manager.nivel.dificuldade == Nivel_QnA.A)
        {
            x_offset = 0;
        }

        if (GUI.Button(new Rect(379 + x_offset, 668 + y_offset, bt_game_answer.normal.background.width / 1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[2], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[2]);
        }

        if (manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas.Count < 4)
        {
            return;
        }

        // The final layouts are: C shows three answers in one column at x 379; B is a 2×2 grid at
        // x 124 and 643, y 445 and 556; A shows five answers; S is a 3×2 grid at x 124 and 643.
        if (manager.nivel.dificuldade == Nivel_QnA.B)
        {
            y_offset = 111;
        }

        // The level test comes before GUI.Button, so on level C answer 3 is neither drawn nor
        // clickable, even when the question has that answer.
        if (manager.nivel.dificuldade > Nivel_QnA.C && GUI.Button(new Rect(643, 445 + y_offset, bt_game_answer.normal.background.width / 1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[3], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[3]);
        }

        if (manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas.Count < 5)
        {
            return;
        }

        if (manager.nivel.dificuldade > Nivel_QnA.B && GUI.Button(new Rect(643, 556, bt_game_answer.normal.background.width / 1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[4], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[4]);
        }

        if (manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas.Count < 6)
        {
            return;
        }

        if (manager.nivel.dificuldade > Nivel_QnA.A && GUI.Button(new Rect(643, 668, bt_game_answer.normal.background.width / 1.25f, bt_game_answer.normal.background.height + bt_game_answer.normal.background.height * 0.25f), manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[5], bt_game_answer))
        {
            manager.Escolheu_Resposta(manager.nivel.lista_perguntas[manager.nivel.pergunta_activa].respostas[5]);
        }
    }
    //-----------------
	private string Parse_Time(float total_seconds)
	{
		float total_minutes = total_seconds / 60;

		float resto_seconds = (total_minutes - (int) total_minutes) * 60;


		return string.Empty + ( (int) total_minutes > 9 ? string.Empty + (int) total_minutes : "0" + (int) total_minutes ) + ":" + ( (int) resto_seconds > 9 ? string.Empty + (int) resto_seconds : "0" + (int) resto_seconds);
	}
}
