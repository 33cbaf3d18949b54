/*
 * Runs a multiple-choice quiz scene in Unity: it reads questions from a localized text asset,
 * builds a level of a chosen difficulty, tracks answers, points and a clock, and drives the GUI
 * and audio through a small state machine. Start sets up the camera and aspect scaling, restores
 * the per-difficulty best counts from PlayerPrefs, and opens the difficulty menu after two
 * seconds. The GUI calls SwitchState with Loading_Playing and a level index, then
 * Escolheu_Resposta for each answer; SwitchState with Playing moves to the next question until the
 * last one ends the round. Online coroutines post forms to a quiz server to register a user, save
 * a score and read highscores, and several failures set userID back to -1, which stops score
 * uploads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;


/// <summary>
/// States read and written by SwitchState and Update; the GUI and Update pick their behaviour from
/// game_state.
/// </summary>
public enum Estado_de_Jogo_QnA{
	Instructions,
	Back,
	Loading_Start,
	Loading_Playing,
	Loading_Save,
	Wizard_Add_Username,
	Popup_Load_Quiz,
	Difficulty,
	Playing,
	Answered,
	End
}

/// <summary>
/// The ordinals 0 to 3 index pontosPorNivel and quiz_dif, and the int level passed to Build_Level
/// is cast back to this enum.
/// </summary>
public enum Nivel_QnA { C, B, A, S }

public class s_controlador_qna : MonoBehaviour {

	private string URL_GET_QUIZ 				= "http://www.quizserver.example/quiz/get_quiz_questions.php";
	private string URL_GET_QUIZ_SCORE_VARIABLES = "http://www.quizserver.example/quiz/get_quiz_score_variables.php";
	private string URL_SET_SCORE 				= "http://www.quizserver.example/quiz/set_quiz_score.php";
	private string URL_SET_USERNAME 			= "http://www.quizserver.example/quiz/set_quiz_user.php";
	private string URL_GET_SCORES 				= "http://www.quizserver.example/quiz/get_quiz_scores.php";


	//variaveis de nivel
	public C_QnA_Nivel nivel;
	/// <summary>
	/// Indexed by the level ordinal in Build_Level, so it needs an entry for each of the four
	/// difficulties.
	/// </summary>
	public int[] pontosPorNivel;

	/// <summary>
	/// Default question text; Awake replaces it with the PT or ES asset when the languageChanged
	/// preference is 1 or 2.
	/// </summary>
	public TextAsset texto_niveis;
	public TextAsset texto_niveis_PT;
	public TextAsset texto_niveis_ES;

	//estado do Jogo
	public Estado_de_Jogo_QnA game_state;

	//variaveis correctas num nivel
	public int respostas_correctas_C;
	/// <summary>
	/// Best count of correct answers per difficulty, loaded in Start and raised at round end;
	/// Build_Level sets the level's points to 0 when this equals the question count.
	/// </summary>
	public int respostas_correctas_B;
	public int respostas_correctas_A;
	public int respostas_correctas_S;

	public s_controlador_qna_gui gui_manager;

	//variaveis de Resolucao e ratio
	[HideInInspector]
	static public Vector3 aspectCorrect;
	/// <summary>
	/// The initializer reads Screen when the component is created; Start computes it again before
	/// using it.
	/// </summary>
	public float aspectRat = (float)Screen.width/Screen.height;
	/// <summary>
	/// Reference aspect, 1280 / 800, that layout offsets are measured against.
	/// </summary>
	public float originAspectRat = 1.6f;
	
	//controlo de pontos e highscores
	public int total_pontos;
	public S_Controlador_Audio audio_manager;

	/// <summary>
	/// Set by Get_All_Quiz_DB to the hardest difficulty that received any question.
	/// </summary>
	private C_QnA_Nivel current_level;
	/// <summary>
	/// While true, Update adds frame time to the GUI clock that AddTimeScore later reads.
	/// </summary>
	private bool play_clock;

	/// <summary>
	/// Points per correct answer for the time bonus and also its upper bound.
	/// </summary>
	public int base_time_points;

	//variaveis do Jogo Online
	public string username = string.Empty;
	public string email = string.Empty;

	/// <summary>
	/// Filled by Get_Score_Values; their product is the points per correct answer, and while both
	/// are 0 AddScore adds nothing.
	/// </summary>
	private int quiz_pontos_base;
	private int quiz_pontos_dif_mult;

	/// <summary>
	/// -1 means no registered user; round-end uploads run only when it holds a server id.
	/// </summary>
	public int userID = -1;
	public string quiz_name = string.Empty;
	public List<string> highscores = new List<string>();

	/// <summary>
	/// Difficulty names sent to the server, indexed by the level ordinal.
	/// </summary>
	public string [] quiz_dif; //Basico, Elementar, Avancado, Pro
	/// <summary>
	/// Build_Level keeps at most this many questions after shuffling.
	/// </summary>
	public int quiz_size;

	private static Dictionary<string, int> av;
	
	// --------------------------------------------------------------
	// DPI SCALING
	// --------------------------------------------------------------
	public static float 	RATIOX 		= Screen.width / 1280f;
	public static float 	RATIOY 		= Screen.height / 800f;
	public static float 	ratioScale 	= 0f;
	public static float 	DPIRATIO 	= 1f;

	/// <summary>
	/// Frees unused assets and forces a collection when the scene's controller is torn down.
	/// </summary>
	void OnDestroy () {
		
		Debug.Log("Unloading...");
		Resources.UnloadUnusedAssets();

		Debug.Log("Collecting...");
		System.GC.Collect();
	}

	/// <summary>
	/// InGame is cleared here and set to 1 by Update just before Escape loads scene 0 from the
	/// menu.
	/// </summary>
	void Awake () {

		PlayerPrefs.SetInt("InGame",0);

		Debug.Log ("Unloading...");
		Resources.UnloadUnusedAssets ();
		
		Debug.Log ("Collecting...");
		System.GC.Collect ();


		SystemLanguage language = Application.systemLanguage;
		if (PlayerPrefs.GetInt ("languageChanged") == 1) {
			texto_niveis = texto_niveis_PT;	
		} else if (PlayerPrefs.GetInt ("languageChanged") == 2) {
			texto_niveis = texto_niveis_ES;	
		}
	}
	
	/// <summary>
	/// Expects a reply of the form base#mult; for "10#3" quiz_pontos_base is 10 and
	/// quiz_pontos_dif_mult is 3, so AddScore adds 30. A field that fails to parse becomes 0, and a
	/// reply with fewer than two fields resets userID.
	/// </summary>
	IEnumerator Get_Score_Values(string quiz_name, string dificuldade) {
		
		WWWForm form = new WWWForm();
		form.AddField("quiz", quiz_name);
		form.AddField("dificuldade", dificuldade);
		WWW w = new WWW(URL_GET_QUIZ_SCORE_VARIABLES, form);
		
		yield return w; 
		
		if (string.IsNullOrEmpty(w.error)){
			
			Debug.Log(w.text);
			if (w.text != "erro"){
				string[] vars = w.text.Split(new char[] {'#'},System.StringSplitOptions.RemoveEmptyEntries);
				
				if (vars.Length > 1) {
					vars[0] = vars[0].Trim();
					vars[1] = vars[1].Trim();
					int.TryParse(vars[0], out quiz_pontos_base);
					int.TryParse(vars[1], out quiz_pontos_dif_mult);
				}else {
					userID = -1;
				}
				
			}
			else{
				Debug.Log("erro " + w.text);
			}
		}
		else{
			Debug.Log("erro " + w.text);
		}
	}
	
	/// <summary>
	/// A blank username after trimming ends the coroutine before any request; a reply such as " 42
	/// " stores the user and sets userID to 42.
	/// </summary>
	public IEnumerator Save_User(string username, string email) {
		
		WWWForm form = new WWWForm();

		username = username.Trim();
		email = email.Trim();

		if (username == string.Empty)
			yield break;
		
		form.AddField("username", username);
		form.AddField("email", email);
		WWW w = new WWW(URL_SET_USERNAME, form);
		
		yield return w; 
		
		if (string.IsNullOrEmpty(w.error)){
			
			Debug.Log(w.text);
			if (w.text != "erro"){
				this.username = username;

				this.email = email;

				
				// TryParse writes 0 on failure, so the else branch restores -1 and clears the
				// stored user.
				if (int.TryParse(w.text.Trim(), out userID)) {
				}
				else {
					userID = -1;
					this.username = string.Empty;
					this.email = string.Empty;
				}
				
			}
			else{
				Debug.Log("erro " + w.text);
			}
		}
		else{
			Debug.Log("erro " + w.text);
		}
	}

	/// <summary>
	/// Fetches quiz text, parses it into levels, then waits for the score variables of the same
	/// quiz and difficulty.
	/// </summary>
	IEnumerator Get_Quiz_File(string quiz_name, string dificuldade, int numero) {
		
		WWWForm form = new WWWForm();
		form.AddField("quiz", quiz_name);
		form.AddField("dificuldade", dificuldade);
		form.AddField("numero", numero);

		Debug.Log("sending: "+quiz_name + " | " + dificuldade + " | " + numero);
		
		WWW w = new WWW(URL_GET_QUIZ, form);
		
		yield return w; 
		
		if (string.IsNullOrEmpty(w.error)){
			
			Debug.Log(w.text);
			if (w.text != "erro"){
				
				Get_All_Quiz_DB(w.text);
				
				yield return StartCoroutine(Get_Score_Values(quiz_name,dificuldade));
				
			}
			else{
				Debug.Log("erro " + w.text);
				userID = -1;
			}
		}
		else{
			Debug.Log("erro " + w.text);
			userID = -1;
		}
	}

	/// <summary>
	/// Records are separated by '#' and fields by ';': field 0 starts with a difficulty label,
	/// field 1 is the question, then answer and flag pairs where flag "1" marks the correct answer.
	/// Records with fewer than six fields are skipped.
	/// </summary>
	private void Get_All_Quiz_DB(string file) {
		
		string[] quiz_lines = file.Split(new string[] {"#"},System.StringSplitOptions.RemoveEmptyEntries);
		
		C_QnA_Nivel easy 		= new C_QnA_Nivel();
		easy.dificuldade 		= Nivel_QnA.C;
		
		C_QnA_Nivel intermediate= new C_QnA_Nivel();
		intermediate.dificuldade= Nivel_QnA.B;
		
		C_QnA_Nivel hard 		= new C_QnA_Nivel();
		hard.dificuldade 		= Nivel_QnA.A;
		
		C_QnA_Nivel ultra 		= new C_QnA_Nivel();
		ultra.dificuldade 		= Nivel_QnA.S;
		
		C_QnA_Nivel difficulty 	= easy;
	
		foreach(string quiz_line in quiz_lines) {
			
			string[] data = quiz_line.Split(new char[] {';'},System.StringSplitOptions.RemoveEmptyEntries);
			
			if (quiz_line == string.Empty) continue;
			if (data.Length < 6) continue;
			
			C_QnA_Nivel.C_QnA_Pergunta pergunta = new C_QnA_Nivel.C_QnA_Pergunta ();
			
			// A record whose label matches none of these goes to the bucket chosen for the
			// previous record, starting with easy.
			if (data[0].ToLower().StartsWith("básico"))	difficulty = easy;
			if (data[0].ToLower().StartsWith("elementar"))	difficulty = intermediate;
			if (data[0].ToLower().StartsWith("avançado"))	difficulty = hard;
			if (data[0].ToLower().StartsWith("pro"))	difficulty = ultra;
			
			pergunta.texto = data[1];
			
			// The loop steps two fields at a time and stops one short so data[i+1] exists; for
			// [pro;Q;a;0;b;1], "a" is added as an answer and "b" becomes the correct one.
			for (int i = 2; i < data.Length-1; i++) {
				
				// This continue skips the extra i++ below, so the next field read is the one right
				// after the skipped entry.
				if (data[i] == string.Empty ||data[i] == "\r\n") continue;
				
				if (data[i+1].Equals("1")) {
					
					// A flagged answer containing '&' is kept only up to the first '&', and only
					// when a second '&' follows; "Lisboa&x&y" gives "Lisboa", while a single '&'
					// adds nothing.
					int index = data[i].IndexOf('&');
					
					if (index != -1) {
						
						int last = data[i].LastIndexOf('&');
						
						if (last > index) {
							
							pergunta.resposta_certa = data[i].Substring(0, index);
							pergunta.respostas.Add(pergunta.resposta_certa);
						}
						
					}
					else {
						pergunta.resposta_certa = data[i];
						pergunta.respostas.Add(data[i]);
					}
					
				}
				else {
					
					pergunta.respostas.Add(data[i]);
				}
				
				i++;
			}
			
			difficulty.lista_perguntas.Add(pergunta);
			
		}
		
		// Later checks overwrite earlier ones, so the hardest non-empty bucket wins; if all are
		// empty current_level is unchanged.
		if (easy.lista_perguntas.Count > 0)			current_level = easy;
		if (intermediate.lista_perguntas.Count > 0) current_level = intermediate;
		if (hard.lista_perguntas.Count > 0) 		current_level = hard;
		if (ultra.lista_perguntas.Count > 0) 		current_level = ultra;
	}

	void Start () {
		if (S_Controlador_Audio.current_music == null) {
			audio_manager.Play_Main_Menu_Music();
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		RATIOX = Screen.width / 1280f;
		RATIOY = Screen.height / 800f;
		
		aspectRat = (float)Screen.width/Screen.height;
		
		float space = 0f;
		
		// For a wider screen the margin is horizontal: at 1920x1080 the aspect is about 1.778,
		// space is 1 - 1.6/1.778 = 0.1, and a full-screen camera gives an x offset of 0.05 * 1920
		// = 96 px, with ratioScale = 1080/800 = 1.35.
		if(aspectRat >= originAspectRat){
			
			//Image wider, had to crop the width, so we move the elems to the center
			space = (1f-(originAspectRat/aspectRat));
			
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3((space)/2,0,0));
			
			ratioScale = RATIOY;
			
		}else if(aspectRat < originAspectRat){
			
			// For a narrower screen the margin is vertical: at 1024x768, space is 1 - 1.333/1.6 ≈
			// 0.167, the y offset is about 0.083 * 768 = 64 px, and ratioScale = 1024/1280 = 0.8.
			space = (1f-(aspectRat/originAspectRat));
			
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(0,(space)/2,0));
			
			ratioScale = RATIOX;
			
		}
		
		Camera.main.orthographic 		= true;
		// Orthographic size is half the visible height in world units, so height / 200 makes 100
		// screen pixels per unit.
		Camera.main.orthographicSize	= Screen.height / 200f;

		Camera.main.transform.position 	= Vector3.zero + new Vector3(0,0,-10);
		Camera.main.transform.rotation 	= Quaternion.identity; 
		
		
		respostas_correctas_C = PlayerPrefs.GetInt("Quiz_total_certas_C", 0);
		respostas_correctas_B = PlayerPrefs.GetInt("Quiz_total_certas_B", 0);
		respostas_correctas_A = PlayerPrefs.GetInt("Quiz_total_certas_A", 0);
		respostas_correctas_S = PlayerPrefs.GetInt("Quiz_total_certas_S", 0);
		
		// The menu appears only after a two-second wait.
		StartCoroutine(Load_Playing(Estado_de_Jogo_QnA.Difficulty, 2f));
	}
	
	/// <summary>
	/// Delays a state change; SwitchState also uses it to move from Loading_Playing to Playing.
	/// </summary>
	IEnumerator Load_Playing(Estado_de_Jogo_QnA state, float time_to_load) {
		
		yield return new WaitForSeconds(time_to_load);
		
		StartCoroutine(SwitchState(state, null));
	}
	
	/// <summary>
	/// Replaces the list with the '#'-separated entries only on a non-blank reply, so an error or
	/// blank reply leaves the previous list in place.
	/// </summary>
	public IEnumerator Get_Highscores(string quiz_name, int numero) {
		
		
		WWWForm form = new WWWForm();
		form.AddField("quiz", quiz_name);
		form.AddField("numero", numero);
		WWW w = new WWW(URL_GET_SCORES, form);
		
		yield return w; 
		
		if (string.IsNullOrEmpty(w.error)){
			
			Debug.Log(w.text);
			if (w.text != "erro"){
				
				if (w.text != string.Empty && w.text.Trim() != string.Empty) {
					
					string [] scores = w.text.Split(new char[] {'#'},System.StringSplitOptions.RemoveEmptyEntries);
					
					highscores.Clear();
					
					foreach (string score in scores) {
						
						if (score != string.Empty)
							highscores.Add(score);
					}
				}
				
			}
			else{
				Debug.Log("erro " + w.text);
			}
		}
		else{
			Debug.Log("erro " + w.text);
		}
		
	}
	
	/// <summary>
	/// Each branch tests novo_estado on its own; param must be the int level for Loading_Playing
	/// and a bool for Answered, and is unused otherwise.
	/// </summary>
	public IEnumerator SwitchState(Estado_de_Jogo_QnA novo_estado, object param) {
		
		if (novo_estado == Estado_de_Jogo_QnA.Back) {
			game_state = Estado_de_Jogo_QnA.Loading_Start;
			
		}
		
		if (novo_estado == Estado_de_Jogo_QnA.Loading_Playing) {

			audio_manager.Play_Ingame_Music();
			gui_manager.Animate_Loading();
			play_clock = true;
			game_state = Estado_de_Jogo_QnA.Loading_Playing;

			// The boxed level is unboxed to int and must be 0 to 3.
			nivel = Build_Level((int)param);
						
			StartCoroutine(Load_Playing(Estado_de_Jogo_QnA.Playing,2f));
			
		}


		if (novo_estado == Estado_de_Jogo_QnA.Difficulty) {
			
			// Menu music is not restarted when game_state is Back.
			if(game_state != Estado_de_Jogo_QnA.Back){
				audio_manager.Play_Main_Menu_Music();
			}
			gui_manager.Animate_Menu();

			game_state = Estado_de_Jogo_QnA.Difficulty;
			
		}
		
		if (novo_estado == Estado_de_Jogo_QnA.Playing) {

			// The first Playing after loading only changes state, so play starts at question 0 as
			// set by Build_Level; later calls, after an answer popup, advance or finish.
			if (game_state == Estado_de_Jogo_QnA.Loading_Playing) {
				game_state = Estado_de_Jogo_QnA.Playing;
				yield break;
			}
			
			if (nivel.pergunta_activa == nivel.lista_perguntas.Count-1) {

				// The shared total is written only with exactly 10 correct answers and a level
				// still worth points.
				if (nivel.total_certas == 10 && nivel.pontos > 0) {
					PlayerPrefs.SetInt("MiniJogos_PontosTotal",total_pontos+nivel.pontos);
				}

				print("HERE");
				
				Play_Win();
				
				play_clock = false;

				// The clock has just been stopped, so the bonus uses the final elapsed time.
				AddTimeScore(gui_manager.counter_clock);

				game_state 			= Estado_de_Jogo_QnA.End;
				StartCoroutine(gui_manager.Animate_Victory());

				if (userID != -1)
					StartCoroutine(Save_Score_And_Highscores(quiz_dif[(int)nivel.dificuldade]));

				// Keeps the best count per difficulty and flushes PlayerPrefs to disk right away.
				switch (nivel.dificuldade) {

				case Nivel_QnA.C:
					respostas_correctas_C = Mathf.Max(respostas_correctas_C, nivel.total_certas);
					PlayerPrefs.SetInt("Quiz_total_certas_C", respostas_correctas_C);
					PlayerPrefs.Save();

					break;
				case Nivel_QnA.B:
					respostas_correctas_B = Mathf.Max(respostas_correctas_B, nivel.total_certas);
					PlayerPrefs.SetInt("Quiz_total_certas_B", respostas_correctas_B);
					PlayerPrefs.Save();

					break;	
				case Nivel_QnA.A:
					respostas_correctas_A = Mathf.Max(respostas_correctas_A, nivel.total_certas);
					PlayerPrefs.SetInt("Quiz_total_certas_A", respostas_correctas_A);
					PlayerPrefs.Save();

					break;
				case Nivel_QnA.S:
					respostas_correctas_S = Mathf.Max(respostas_correctas_S, nivel.total_certas);
					PlayerPrefs.SetInt("Quiz_total_certas_S", respostas_correctas_S);
					PlayerPrefs.Save();

					break;
				}
				
			}
			else {
				nivel.pergunta_activa++;
				game_state = Estado_de_Jogo_QnA.Playing;
			}
			
		}
		
		
		if (novo_estado == Estado_de_Jogo_QnA.Answered) {

			gui_manager.Animate_Pop_Up();

			// The boxed bool tells the popup whether to show a right or wrong answer.
			if ((bool)param)
				gui_manager.answered_correct = true;
			else
				gui_manager.answered_correct = false;

			game_state = Estado_de_Jogo_QnA.Answered;
			
		}
		yield return 0;
		
	}

	/// <summary>
	/// Saves the round's score, then fetches the standing that the final scores list.
	/// </summary>
	private IEnumerator Save_Score_And_Highscores(string dificuldade) {

		// The loading flag covers both requests, and highscores are read only after the save has
		// finished.
		gui_manager.showLoading = true;
		yield return StartCoroutine(Save_Score(quiz_name, dificuldade));
		yield return StartCoroutine(Get_Highscores(quiz_name, 5));
		gui_manager.showLoading = false;
	}

	/// <summary>
	/// Posts the current total; success refreshes the score variables, while an "erro" reply or a
	/// network error clears userID.
	/// </summary>
	private IEnumerator Save_Score(string quiz_name, string dificuldade) {
		
		// CREATE A NEW HIGHSCORE FOR THE CURRENT USER
		WWWForm form = new WWWForm();
		form.AddField("username", username);
		form.AddField("quiz", quiz_name);
		form.AddField("score", total_pontos);
		WWW w = new WWW(URL_SET_SCORE, form);
		
		yield return w; 
		
		if (string.IsNullOrEmpty(w.error)){
			
			Debug.Log(w.text);
			if (w.text != "erro"){
				
				yield return StartCoroutine(Get_Score_Values(quiz_name,dificuldade));
			}
			else{
				Debug.Log("erro " + w.text);
				userID = -1;
			}
		}
		else{
			Debug.Log("erro " + w.text);
			userID = -1;
		}
		
	}
	
	/// <summary>
	/// Each line becomes one question whatever its first field; field 1 is the text and fields 2 to
	/// data_size-1 are answers, so C reads 3 answers and S reads 6, and each line needs at least
	/// data_size fields.
	/// </summary>
	private void ParseCSV(C_QnA_Nivel nivel, string file) {

		string[] lines = file.Split(new string[] {"\n","\r\n"}, System.StringSplitOptions.RemoveEmptyEntries);

		
		int data_size = 0;
		
		switch(nivel.dificuldade.ToString()){
		case "C":
			data_size = 5;
				print ("5");
			break;
		case "B":
			data_size = 6;
				print ("6");
			break;
		case "A":
			data_size = 7;
				print ("7");
			break;
		case "S":
			data_size = 8;
				print ("8");
			break;
		}
		
		print (" -------------------------- " + lines.Length + " ---------------------");

		foreach(string line in lines) {
			
			string[] data = line.Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries);
			
			if (line == string.Empty) continue;
			
			C_QnA_Nivel.C_QnA_Pergunta pergunta = new C_QnA_Nivel.C_QnA_Pergunta ();
			
			pergunta.texto = data[1];

			print ("--- " + data.Length + "/" + data[0] + "/" + data[1] + " --- ");
			
			for (int i = 2; i < data_size; i++) {

				print (" <<<<<<<< " + i + " " + data.Length + " " + data[i] + " >>>>>>>> ");

				if (data[i] == string.Empty ||data[i] == "\r\n") continue;
				
				// An answer starting with "(R)" is the correct one; the three-character tag is
				// removed before storing it.
				if (data[i].StartsWith ("(R)")) {
					data[i] = data[i].Remove(0, 3);
					pergunta.resposta_certa = data[i];
				}
				
				// Literal \n sequences become real newlines in the shown answers, while
				// resposta_certa keeps them literal, which Check_Resposta_Certa matches.
				pergunta.respostas.Add(data[i].Replace("\\n", "\n"));

			}


			pergunta.Shuffle_Respostas();
			nivel.lista_perguntas.Add(pergunta);
			
		}
	}
	
	/// <summary>
	/// Builds a fresh level from the current language's text, shuffles it and keeps a random subset
	/// of quiz_size questions.
	/// </summary>
	private C_QnA_Nivel Build_Level(int level) {

		C_QnA_Nivel nivel = new C_QnA_Nivel ();
		nivel.dificuldade = (Nivel_QnA) level;
		
		ParseCSV(nivel, texto_niveis.text);
		nivel.Shuffle_Perguntas();

		while (nivel.lista_perguntas.Count > quiz_size) {
			nivel.lista_perguntas.RemoveAt(nivel.lista_perguntas.Count-1);
		}

		Debug.Log("nivel dif: "+nivel.dificuldade+" num perg: "+nivel.lista_perguntas.Count);
		// With quiz_size 10 and a stored best of 10 for that difficulty, the level is worth 0
		// points.
		nivel.pontos = pontosPorNivel [level];
		nivel.pergunta_activa = 0;
		switch ((Nivel_QnA) level) {
		case Nivel_QnA.C:
			if(respostas_correctas_C == nivel.lista_perguntas.Count) nivel.pontos = 0;
			break;
		case Nivel_QnA.B:
			if(respostas_correctas_B == nivel.lista_perguntas.Count) nivel.pontos = 0;
			break;
		case Nivel_QnA.A:
			if(respostas_correctas_A == nivel.lista_perguntas.Count) nivel.pontos = 0;
			break;
		case Nivel_QnA.S:
			if(respostas_correctas_S == nivel.lista_perguntas.Count) nivel.pontos = 0;
			break;
		}
		return nivel;
	}
	
	public void AddScore() {
		
		// Each correct answer adds the product of the two server values.
		total_pontos += quiz_pontos_dif_mult*quiz_pontos_base;
		
	}

	/// <summary>
	/// The bonus is base_time_points per correct answer minus one per ten whole seconds, clamped to
	/// 0..base_time_points; with base 5, 1 correct and 30 s the result is 5 - 3 = 2.
	/// </summary>
	public void AddTimeScore(float seconds) {

		int result = base_time_points * nivel.total_certas;

		result -= (int)seconds/10;

		result = Mathf.Clamp(result, 0, base_time_points);

		total_pontos += result;
	}
	
	/// <summary>
	/// Scores and plays a sound, then opens the answer popup with the check result passed as the
	/// boxed bool.
	/// </summary>
	public void Escolheu_Resposta(string resposta) {

		if(Check_Resposta_Certa(resposta)) {
			AddScore();

			Play_Bt_Answer_Correct();
			nivel.total_certas++;
		}else{
			Play_Bt_Answer_Incorrect();
		}
		
		StartCoroutine(SwitchState(Estado_de_Jogo_QnA.Answered, Check_Resposta_Certa(resposta)));
	}
	
	/// <summary>
	/// GUI text carries real newlines, so a two-line answer is rebuilt with a literal \n to match
	/// resposta_certa; answers with more lines are compared unchanged.
	/// </summary>
	private bool Check_Resposta_Certa(string resposta) {

		string[] lines = resposta.Split(new char[]{'\n'});

		if (lines.Length == 2) {
			resposta = lines[0] + "\\n"+lines[1];
		}
		print (" --- " + nivel.lista_perguntas[nivel.pergunta_activa].resposta_certa + " = " + resposta + " --- ");
		print (" <<< " + nivel.lista_perguntas[nivel.pergunta_activa].respostas[1] + " >>>");

		return nivel.lista_perguntas[nivel.pergunta_activa].resposta_certa == resposta;
	}
	
	/// <summary>
	/// Escape stops and resets the clock; on the menu it sets InGame and loads scene 0, and during
	/// play or at the end it returns to the menu.
	/// </summary>
	void Update () {

		if (play_clock)
			gui_manager.counter_clock += Time.deltaTime;

		if( Input.GetKey( KeyCode.Home ) ) {
			PlayerPrefs.SetInt("ad", 0);
		}
		
		if( Input.GetKey( KeyCode.Menu ) ) {
			PlayerPrefs.SetInt("ad", 0);
		}
		
			if (Input.GetKeyDown(KeyCode.Escape)) {
			
				play_clock = false;
				gui_manager.counter_clock = 0f;

				if (game_state == Estado_de_Jogo_QnA.Difficulty) {
					PlayerPrefs.SetInt("InGame",1);
					Application.LoadLevel (0);
				}

				if (game_state == Estado_de_Jogo_QnA.Playing || game_state == Estado_de_Jogo_QnA.End) {
					StartCoroutine(SwitchState(Estado_de_Jogo_QnA.Difficulty,null));
				}
				
			}
	}

	public void Play_Bt_Back() {
		audio_manager.Play_Bt_Back ();
	}

	public void Play_Bt_Next() {
		audio_manager.Play_Bt_Next ();
	}

	public void Play_Bt_Yes() {
		audio_manager.Play_Bt_Yes ();
	}

	public void Play_Bt_No() {
		audio_manager.Play_Bt_No ();
	}

	public void Play_Swipe() {
		audio_manager.Play_Swipe ();
	}
	
	public void Play_Bt_Reset() {
		audio_manager.Play_Bt_No ();
	}
		
	public void Play_Bt_Menu() {
		audio_manager.Play_Bt_Menu ();
	}
	
	public void Play_Bt_Answer_Correct() {
		audio_manager.Play_Bt_Correct ();
	}

	public void Play_Win() {
		// The win sound is a coroutine on the audio manager, so it is started from this
		// MonoBehaviour.
		StartCoroutine (audio_manager.Play_Win ());
	}
	
	public void Play_Bt_Answer_Incorrect() {
		audio_manager.Play_Bt_Incorrect ();
	}

	/// <summary>
	/// One round: its difficulty, correct count, points, shuffled questions and the index of the
	/// active question, which stays -1 until Build_Level sets it to 0.
	/// </summary>
	public class C_QnA_Nivel {

		public Nivel_QnA dificuldade;

		public int total_certas;

		public int pontos;

		public List<C_QnA_Pergunta> lista_perguntas = new List<C_QnA_Pergunta>();
		public int pergunta_activa = -1;

		public class C_QnA_Pergunta {

			public string texto;
			public string resposta_certa;
			public List<string> respostas = new List<string>();

			/// <summary>
			/// Fisher–Yates: each step swaps position n with a random k in 0..n, going from the end
			/// of the list down to index 1.
			/// </summary>
			public void Shuffle_Respostas() {
				
				if (respostas.Count < 2)
					return;
				
				System.Random rng = new System.Random(); 
				
				int n = respostas.Count;  
				while (n > 1) {  
					n--;  
					int k = rng.Next(n + 1);  
					string value = respostas[k];  
					respostas[k] = respostas[n];  
					respostas[n] = value;  
				}
			}
		}

		/// <summary>
		/// The same Fisher–Yates swap over the question list, leaving lists of fewer than two
		/// untouched.
		/// </summary>
		public void Shuffle_Perguntas() {
			
			if (lista_perguntas.Count < 2)
				return;
			
			System.Random rng = new System.Random(); 
			
			int n = lista_perguntas.Count;  
			while (n > 1) {  
				n--;  
				int k = rng.Next(n + 1);  
				C_QnA_Pergunta value = lista_perguntas[k];  
				lista_perguntas[k] = lista_perguntas[n];  
				lista_perguntas[n] = value;  
			}
		}
	}
}
