/*
 * Runs the minigame selection menu. Awake sets PlayerPrefs flags and builds the LTRect and Rect
 * layouts, Start picks a scale from the screen aspect and fades the logo and three buttons in one
 * after another, and OnGUI draws everything through the matrix from S_Aspect_Ratio. A menu button
 * fades to half alpha and then loads scene 1, 2 or 3. Escape opens an exit popup, while the
 * countdown in time keeps Update from taking input during the fades. buttonFlag, set by a 2.5
 * second coroutine, hides the menu buttons and arms the popup's Yes and No buttons.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;

public class S_Controlador_Menu_Minijogos : MonoBehaviour
{
	public Texture2D img_logo, img_bird2, img_animals, popup_YES, popup_NO, popupBGTexture, img_bottles, img_planet1, img_planet2, img_planet3, img_planet4;	
	
	public GUIStyle bt_sliding, bt_quiz, bt_build, text, bt_popup_yes, bt_popup_no;

	public GUIStyle bt_sliding_PT, bt_quiz_PT, bt_build_PT;	
	
	public Texture2D cp_logo;

	[HideInInspector]
	public float ratioScale;
	float RATIOX = Screen.width / 1280f, RATIOY = Screen.height / 800f;
	float originAspectRat = 1.6F, aspectRat;
	[HideInInspector]
	public Vector3 aspectCorrect;

	LTRect logoRect, buttonRect1, buttonRect2, buttonRect3, pop;
	bool popupShowing;
	Rect bird1, bird2, animals, bottles;	
	/// <summary>
	/// Seconds left before Update reacts to input again; showExitPopup and hideExitPopup set it to
	/// 2.5 to cover their fades.
	/// </summary>
	float time;
	Rect planet1 , planet2 , planet3 , planet4;
	string limitDate = "03/01/2016 00:00:00";
	bool showRect;
	LTRect popupBG, popupYES, popupNO;
	
	public Color color_Back;
	
	public S_Controlador_Audio audio_manager;
	/// <summary>
	/// While false the menu buttons are drawn and the popup buttons ignore clicks; while true it is
	/// the other way round.
	/// </summary>
	bool buttonFlag;
	
	public Texture2D ptFlag, esFlag, enFlag;
	LTRect ptFlagRect, esFlagRect, enFlagRect;
	Texture2D mainFlag;
	LTRect mainFlagRect;
	bool showingFlags;

	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("ad", 0);
	}
	
	void Awake()
	{	
		PlayerPrefs.SetInt("languageChanged", 1);//0 false, 1 true;
		
		// GetInt returns 0 when the key is missing, so a first launch also resets "ad"; InGame is
		// then cleared for the next visit.
		int inGame = PlayerPrefs.GetInt("InGame");
		if(inGame == 0)
		{
			PlayerPrefs.SetInt("ad", 0);
		}
		PlayerPrefs.SetInt("InGame", 0);
		
		time = 0;
		
		Debug.Log("Unloading...");
		Resources.UnloadUnusedAssets();
		
		Debug.Log("Collecting...");
		System.GC.Collect();

		aspectRat = Screen.width / Screen.height;
		GUI.color = Color.clear;

		// Positions are in the fixed units that OnGUI maps through GUI.matrix, and sizes come from
		// the textures, so the assigned textures and style backgrounds must not be null when Awake
		// runs.
		logoRect = new LTRect( 275f, -100f , img_logo.width * 1.5f, img_logo.height * 1.5f);
		buttonRect1 = new LTRect( 167f, 223f , bt_sliding.normal.background.width, bt_sliding.normal.background.height);
		buttonRect2 = new LTRect( 516f, 252f , bt_quiz.normal.background.width, bt_quiz.normal.background.height);
		buttonRect3 = new LTRect( 887f, 220f , bt_build.normal.background.width, bt_build.normal.background.height);

		bird2 = new Rect (249, 190, img_bird2.width/2, img_bird2.height/2);
		animals = new Rect (50, 478, img_animals.width/2, img_animals.height/2);
		bottles = new Rect (482, 620, img_bottles.width/3, img_bottles.height/3);

		planet1 = new Rect (800, 600, img_planet4.width/2, img_planet4.height/2);
		planet2 = new Rect (1050, 600, img_planet1.width/2, img_planet1.height/2);
		planet3 = new Rect (890, 550, img_planet2.width/2, img_planet2.height/2);
		planet4 = new Rect (800, 153, img_planet3.width/2, img_planet3.height/2);

		popupBG = new LTRect(384, 260, popupBGTexture.width , popupBGTexture.height);
		popupYES = new LTRect(475, 400, popup_YES.width/2, popup_YES.height/2);
		popupNO	= new LTRect(750, 400, popup_NO.width/2, popup_NO.height/2);

		// Starting at zero keeps the logo and buttons invisible until the fades queued in Start
		// raise them.
		logoRect.alpha = 0;
		buttonRect1.alpha = 0;
		buttonRect2.alpha = 0;
		buttonRect3.alpha = 0;
		
		#region flag texutres and rects
		mainFlag = ptFlag;
		
		mainFlagRect = ptFlagRect;
		#endregion
	}
	
	/// <summary>
	/// Returns false when limitDate lies before today, or when dateToCheckString lies after today,
	/// and true otherwise. TimeSpan.Days truncates, so a date 1 day and 5 hours after today's
	/// midnight gives Days 1 and fails, while one only 5 hours after it gives 0 and passes.
	/// </summary>
	bool CheckDate(string dateToCheckString)
	{
		//Convert to DateTime
		DateTime dateToCheck = Convert.ToDateTime(dateToCheckString);
		//Convert "Hardcoded" date
		DateTime dateHardCoded = Convert.ToDateTime(limitDate);
		//Check to see if the value is LESS then today
		TimeSpan ts = dateHardCoded.Subtract(DateTime.Today);
		print (ts.Days);
		if (ts.Days < 0)
		{
			//If it is then return false
			return (false);
		}
 
		//Check to see if the value is MORE then today
		ts = dateToCheck.Subtract(DateTime.Today);
		print (ts.Days);
		if (ts.Days > 0)
		{
			//If it is then return false
			return (false);
		}
 
		//CHecks passed TRUEEE
		return (true);
	}

	// Use this for initialization
	void Start ()
	{	
		if(S_Controlador_Audio.current_music == null)
			audio_manager.Play_Main_Menu_Music();
			
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		GUI.color = Color.clear;
		
		// Example: at 1920x1080 the ratio is 1.78, which is at least 1.6, so cotaCorrect = 1 -
		// 1.6/1.78 ≈ 0.1, the offset is 0.05 of the viewport width on x, and ratioScale = 1080/800
		// = 1.35. At 1024x768 the ratio is 1.33, below 1.6, so cotaCorrect ≈ 0.17, the offset goes
		// to y, and ratioScale = 1024/1280 = 0.8.
		aspectRat = (float)Screen.width / Screen.height;

		RATIOX = Screen.width / 1280f;
		RATIOY = Screen.height / 800f;

		float cotaCorrect = 0;
		
		if (aspectRat >= originAspectRat)
		{
			cotaCorrect = 1 - (originAspectRat / aspectRat);
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(cotaCorrect/2,0,0));
			ratioScale = RATIOY;
		}
		else if (aspectRat < originAspectRat)
		{
			cotaCorrect = 1 - (aspectRat / originAspectRat);
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(0,cotaCorrect/2,0));
			ratioScale = RATIOX;
		}

		// Each element is snapped to zero and then faded to full over one second, with delays that
		// stagger the logo and the three buttons; the popup parts are only snapped to zero so they
		// stay hidden.
		LeanTween.alpha(logoRect, 0, 0.01f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(logoRect, 1, 1f).setEase(LeanTweenType.easeOutQuad).setDelay(0.01f);

		LeanTween.alpha(buttonRect1, 0, 0.01f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(buttonRect1, 1, 1f).setEase(LeanTweenType.easeOutQuad).setDelay(0.5f);

		LeanTween.alpha(buttonRect2, 0, 0.01f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(buttonRect2, 1, 1f).setEase(LeanTweenType.easeOutQuad).setDelay(1f);

		LeanTween.alpha(buttonRect3, 0, 0.01f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.alpha(buttonRect3, 1, 1f).setEase(LeanTweenType.easeOutQuad).setDelay(1.5f);


		LeanTween.alpha(popupBG, 0, 0.01f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);
		LeanTween.alpha(popupYES, 0, 0.01f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);
		LeanTween.alpha(popupNO, 0, 0.01f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);
	}
	
	/// <summary>
	/// Lets OnGUI start the arming coroutine only once per popup opening; hideExitPopup sets it
	/// back to true.
	/// </summary>
	bool canChangePopupShowingActive = true;
	void showExitPopup()
	{
		// The buttons fade out half a second apart and the popup fades in from 2 s, and setting
		// time to 2.5 holds off Update's input checks over that span.
		LeanTween.alpha(buttonRect1, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(0.5f);
		LeanTween.alpha(buttonRect2, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1f);
		LeanTween.alpha(buttonRect3, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1.5f);

		LeanTween.alpha(popupBG, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(2f);
		LeanTween.alpha(popupYES, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(2.05f);
		LeanTween.alpha(popupNO, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(2.1f);	
		
		time = 2.5f;
	}
	
	void hideExitPopup()
	{
		// Disarms the popup buttons at once, then reverses the opening fades, with the buttons
		// returning in the opposite order.
		buttonFlag = false;
		LeanTween.alpha(popupBG, 0, 0.4f).setEase(LeanTweenType.easeOutQuad).setDelay(0.1f);
		LeanTween.alpha(popupYES, 0, 0.1f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);
		LeanTween.alpha(popupNO, 0, 0.1f).setEase(LeanTweenType.easeOutQuad).setDelay(0f);

		LeanTween.alpha(buttonRect3, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(0.5f);
		LeanTween.alpha(buttonRect2, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1f);
		LeanTween.alpha(buttonRect1, 1, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(1.5f);
		
		popupShowing = false;
		
		time = 2.5f;
		//EXIT POPUP END -----------------
		
		canChangePopupShowingActive = true; 
	}
	
	void Update () {
		// While time is positive Update returns early, so Escape, Home, Menu and the language
		// check are all skipped. Escape with the popup already open does nothing.
		time -= Time.deltaTime;
		if (time > 0) { return; }
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (popupShowing == false)
			{
				showExitPopup();
				popupShowing = true;
			}
			else if (popupShowing == true)
			{
			}
		}
		
		if(Input.GetKey(KeyCode.Home))
			PlayerPrefs.SetInt("ad", 0);
		if(Input.GetKey(KeyCode.Menu))
			PlayerPrefs.SetInt("ad", 0);
		
		//first time load
		
		if(PlayerPrefs.GetInt("languageChanged") < 1)//if changed == 0
		{
			bt_sliding = bt_sliding_PT;
			bt_quiz = bt_quiz_PT;
			bt_build = bt_build_PT;
			
			mainFlag = ptFlag;
			PlayerPrefs.SetInt("languageChanged",1);
		}
		else if(PlayerPrefs.GetInt("languageChanged") == 1)
		{
			bt_sliding = bt_sliding_PT;
			bt_quiz = bt_quiz_PT;
			bt_build = bt_build_PT;
				
			mainFlag = ptFlag;
		}
	}

	void OnGUI ()
	{
		GUI.matrix = S_Aspect_Ratio.Calcula_Matriz();

		GUI.DrawTexture(logoRect.rect, img_logo );
		
		GUI.DrawTexture (new Rect(15, 750, cp_logo.width, cp_logo.height), cp_logo);
		
		if (!buttonFlag )
		{
			// A click while the popup shows is ignored, and the return also skips the rest of this
			// frame's drawing. Otherwise the coroutine sets buttonFlag after 2.5 s, and the button
			// fades to half alpha over 0.5 s before LeanTween calls Load_Level with 1, 2 or 3.
			if( GUI.Button(buttonRect1.rect, string.Empty, bt_sliding ) )
			{ 
				if( popupShowing ) { return; }
				
				StartCoroutine(SetPopupShowingActive(true));
				audio_manager.Play_Bt_Menu();
				
				LeanTween.alpha(buttonRect1, 0.5f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(Load_Level, 1);
			}

			GUI.DrawTexture (bird2, img_bird2);
			GUI.DrawTexture (animals, img_animals);

			if( GUI.Button(buttonRect2.rect, string.Empty, bt_quiz ) )
			{
				if( popupShowing ) { return; }
				
				StartCoroutine(SetPopupShowingActive(true));
				audio_manager.Play_Bt_Menu();
				
				LeanTween.alpha(buttonRect2, 0.5f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(Load_Level, 2);
			}

			GUI.DrawTexture (bottles, img_bottles);

			if( GUI.Button(buttonRect3.rect, string.Empty, bt_build ) )
			{
				if( popupShowing ) { return; }
				
				StartCoroutine(SetPopupShowingActive(true));
				audio_manager.Play_Bt_Menu();
				
				LeanTween.alpha(buttonRect3, 0.5f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(Load_Level, 3);
			}
			
			GUI.DrawTexture (planet1, img_planet4);
			GUI.DrawTexture (planet2, img_planet1);
			GUI.DrawTexture (planet3, img_planet2);
			GUI.DrawTexture (planet4, img_planet3);
		}
		GUI.color = Color.white;

		if(popupShowing)
		{
			// On the first frame the popup shows, this starts the coroutine that arms Yes and No
			// 2.5 s later, matching the popup's fade-in.
			if( canChangePopupShowingActive )
			{
				canChangePopupShowingActive = false;
				StartCoroutine(SetPopupShowingActive(true));
			}
			Draw_GUI_Popup();
			
			if(GUI.Button(popupYES.rect, string.Empty, bt_popup_yes )&& buttonFlag )
			{
				print("QUIT");
				Application.Quit();
			}
			if(GUI.Button(popupNO.rect, string.Empty, bt_popup_no )&& buttonFlag ) 
			{
				buttonFlag = false;
				hideExitPopup();
			}
			
			text.fontSize = 45;
			GUI.Label(new Rect(165, 285, 1000 , 100), "Deseja sair do Jogo?", text);
		}
	}
	
	/// <summary>
	/// Waits 2.5 seconds of scaled time, then writes value to buttonFlag.
	/// </summary>
	IEnumerator SetPopupShowingActive(bool value)
	{
		yield return new WaitForSeconds(2.5f);
		
		
		buttonFlag = value;
	}
	
	void Draw_GUI_Popup()
	{
		GUI.DrawTexture(popupBG.rect , popupBGTexture);
		GUI.DrawTexture(popupNO.rect , popup_NO);
		GUI.DrawTexture(popupYES.rect , popup_YES);

		showRect = true;
	}

	/// <summary>
	/// LeanTween passes the boxed int given to setOnComplete, and the cast unboxes it into a build
	/// index.
	/// </summary>
	void Load_Level(object level)
	{
		Application.LoadLevel( (int)level );
	}

	/// <summary>
	/// Frees unreferenced assets and runs a garbage collection on leaving the menu, as Awake does
	/// on entry.
	/// </summary>
	void OnDestroy()
	{
		Debug.Log("Unloading...");
		Resources.UnloadUnusedAssets();
		
		Debug.Log("Collecting...");
		System.GC.Collect();
	}
}
