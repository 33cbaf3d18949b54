/*
 * Builds each scene from code as a callback that the host runs when it loads that scene, and
 * starts a run from a scene picked on the command line. Every builder makes a main camera, a
 * controller object whose manager and GUI components point at each other, and its own audio
 * object. Placeholders uses reflection to fill every art and sound field that is still empty.
 * Anything a builder assigns itself must therefore come before its Placeholders call.
 * Register_Scenes must run before Host.Load, and a second call to it adds nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds each scene in code as the engine's scene files would, wires the references and
/// sets the inspector values, gives art and sound blank placeholders, and plays on the engine
/// stand-in with a player's commands on standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Dino puzzle names. For each name, Build_Dinos registers a prefab under
	/// "Prefabs/build/&lt;name&gt;" and a finished image under "&lt;name&gt;_complete".
	/// Build_Dinos_Aux reads the pieces of the first name.
	/// </summary>
	public static readonly string[] puzzles = { "estrada", "alfandega", "lars", "rancho", "preso", "praca", "supernovas", "oficina" };

	/// <summary>
	/// Clip cache keyed by field name. It lasts the whole run, so every scene gets the same
	/// AudioClip object for a given field name.
	/// </summary>
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static void Main(string[] args)
	{
		Host.Echo = true;
		Register_Scenes();
		// The menu always sets Portuguese; a start at another scene finds it set as well.
		PlayerPrefs.SetInt("languageChanged", 1);
		// With no argument the string "0" is passed to Host.Load as the start scene.
		Host.Load(args.Length > 0 ? args[0] : "0");
		Host.Run(Console.In);
	}

	public static void Register_Scenes()
	{
		// Layer 8 is named only by the line below, so a repeated call returns here before
		// registering the scenes twice.
		if (LayerMask.NameToLayer("SliderGUI") == 8)
			return;
		LayerMask.SetLayerName(8, "SliderGUI");
		// Application.LoadLevel(string) looks scenes up by name in Host.scenes, so these names
		// must match the ones the scripts load.
		Host.AddScene("cena_menu_minijogos", Build_Menu);
		Host.AddScene("cena_sliding_puzzle", Build_Sliding_Puzzle);
		Host.AddScene("cena_qna", Build_QnA);
		Host.AddScene("cena_build_dinos", Build_Dinos);
		Host.AddScene("cena_build_dinos_aux", Build_Dinos_Aux);
	}

	static Texture2D Tex(string name, int width = 256, int height = 256)
	{
		return new Texture2D(width, height) { name = name };
	}

	static GUIStyle Style(string name, int width, int height)
	{
		GUIStyle style = new GUIStyle { name = name };
		style.normal.background = Tex(name, width, height);
		return style;
	}

	/// <summary>
	/// Fills every unassigned public texture, style and clip field with a blank placeholder named
	/// after the field. Clips are shared by name, as one asset is shared between scenes.
	/// </summary>
	static void Placeholders(object component, int width = 256, int height = 256)
	{
		// Takes only public instance fields, inherited ones included. A field that is already set
		// is kept, which is why Build_QnA's 320x88 answer buttons are not replaced by 256x256
		// blanks.
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(component) != null)
				continue;
			// Only exact types match. Ints, arrays and component references are left alone, and so
			// is any field declared as some other subtype of Texture.
			if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
				f.SetValue(component, Tex(f.Name, width, height));
			else if (f.FieldType == typeof(GUIStyle))
				f.SetValue(component, Style(f.Name, width, height));
			else if (f.FieldType == typeof(AudioClip))
			{
				// For example, two scripts that both have a field named click get the same clip,
				// one second long.
				if (!clips.ContainsKey(f.Name))
					clips[f.Name] = new AudioClip(f.Name, 1f);
				f.SetValue(component, clips[f.Name]);
			}
		}
	}

	static void Main_Camera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// With Screen.height at 800 this gives a size of 4, so the view is 8 units tall. Camera's
		// UnitsPerPixel is then 8/800 = 0.01, which matches the 100 pixels per unit that Sprite
		// uses.
		camera.AddComponent<Camera>().orthographicSize = Screen.height / 200f;
		// At z -10 the camera sits in front of the board at z 20. ScreenToWorldPoint adds the
		// point's z to this -10.
		camera.transform.position = new Vector3(0f, 0f, -10f);
	}

	static S_Controlador_Audio Audio()
	{
		S_Controlador_Audio audio = new GameObject("Audio").AddComponent<S_Controlador_Audio>();
		Placeholders(audio);
		return audio;
	}

	static void Build_Menu()
	{
		Main_Camera();
		S_Controlador_Menu_Minijogos menu = new GameObject("Menu").AddComponent<S_Controlador_Menu_Minijogos>();
		menu.audio_manager = Audio();
		Placeholders(menu);
	}

	static void Build_Sliding_Puzzle()
	{
		Main_Camera();
		GameObject controlador = new GameObject("Controlador");
		// AddComponent runs Awake at once unless Host.building is set, in which case Awake is
		// deferred. The field values below are in place before Awake only in the deferred case.
		s_controlador_sliding_puzzle manager = controlador.AddComponent<s_controlador_sliding_puzzle>();
		s_controlador_gui gui = controlador.AddComponent<s_controlador_gui>();
		manager.gui_manager = gui;
		gui.manager = manager;
		manager.audio_manager = Audio();
		manager.imagens_puzzle = new[] { Tex("puzzle1", 800, 800), Tex("puzzle2", 800, 800), Tex("puzzle3", 800, 800) };
		manager.highscore_easy = new float[] { 60, 120, 180 };
		manager.highscore_medium = new float[] { 120, 240, 360 };
		manager.highscore_hard = new float[] { 240, 480, 720 };
		// This GUI's blank textures and styles are 128x128, not the 256 default.
		Placeholders(gui, 128, 128);
	}

	static TextAsset Text_File(string name)
	{
		// GetManifestResourceStream returns null for a name that is not embedded, and the
		// StreamReader constructor then throws ArgumentNullException.
		using (StreamReader reader = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream(name)))
			return new TextAsset(reader.ReadToEnd()) { name = name };
	}

	static void Build_QnA()
	{
		Main_Camera();
		GameObject controlador = new GameObject("Controlador");
		s_controlador_qna manager = controlador.AddComponent<s_controlador_qna>();
		s_controlador_qna_gui gui = controlador.AddComponent<s_controlador_qna_gui>();
		manager.gui_manager = gui;
		gui.manager = manager;
		manager.audio_manager = Audio();
		// All three language fields get the same asset, so either language reads the Portuguese
		// text.
		manager.texto_niveis = manager.texto_niveis_PT = manager.texto_niveis_ES = Text_File("texto_niveis_PT");
		manager.quiz_size = 10;
		manager.pontosPorNivel = new[] { 10, 20, 30, 40 };
		manager.base_time_points = 100;
		manager.quiz_dif = new[] { "Basico", "Elementar", "Avancado", "Pro" };
		manager.quiz_name = "MiniJogos";
		// Answer buttons stand 111 units apart.
		gui.bt_answer_C = Tex("bt_answer_C", 320, 88);
		gui.bt_answer_B = Tex("bt_answer_B", 320, 88);
		gui.bt_answer_A = Tex("bt_answer_A", 320, 88);
		gui.bt_answer_S = Tex("bt_answer_S", 320, 88);
		Placeholders(gui);
	}

	/// <summary>
	/// A puzzle prefab: a direct child PuzzlePieces holding its pieces, each with its place on the
	/// board.
	/// </summary>
	static GameObject Puzzle_Prefab(string name)
	{
		GameObject puzzle = new GameObject(name);
		GameObject pieces = new GameObject("PuzzlePieces");
		pieces.transform.parent = puzzle.transform;
		// Board positions that the three pieces must reach, one per piece, in order.
		Vector2[] places = { new Vector2(300f, 250f), new Vector2(550f, 250f), new Vector2(425f, 500f) };
		for (int i = 0; i < places.Length; i++)
		{
			S_Piece piece = new GameObject(name + "_piece" + i).AddComponent<S_Piece>();
			piece.img_piece = Tex(name + "_piece" + i, 200, 200);
			piece.final_pos = places[i];
			// The parent setter keeps the piece's world position (the origin) and its scale.
			piece.transform.parent = pieces.transform;
		}
		return puzzle;
	}

	static void Build_Dinos()
	{
		Main_Camera();
		GameObject controlador = new GameObject("Controlador");
		S_Controlador_BuildDinos manager = controlador.AddComponent<S_Controlador_BuildDinos>();
		S_Controlador_GUI_BuidDinos gui = controlador.AddComponent<S_Controlador_GUI_BuidDinos>();
		manager.gui_manager = gui;
		gui.manager = manager;
		manager.audio_manager = Audio();
		manager.possible_pos_parent = new GameObject("possible_pos_parent").transform;
		manager.total_puzzles = new string[puzzles.Length];
		manager.puzzles_complete = new string[puzzles.Length];
		// total_puzzles and puzzles_complete are parallel: index 2 holds "lars" and
		// "lars_complete".
		for (int i = 0; i < puzzles.Length; i++)
		{
			manager.total_puzzles[i] = puzzles[i];
			manager.puzzles_complete[i] = puzzles[i] + "_complete";
			// Registering takes the prefab and all its pieces out of the scene list and out of
			// pending Awake, so they stay inactive assets.
			Resources.Register("Prefabs/build/" + puzzles[i], Puzzle_Prefab(puzzles[i]));
			// The key ends in the type name Texture2D, so a Resources.Load of this path must ask
			// for typeof(Texture2D).
			Resources.Register("Prefabs/build/" + manager.puzzles_complete[i], Tex(manager.puzzles_complete[i], 1024, 1024));
		}
		// The slider's collider spans its texture's height, from above the screen to below it.
		gui.slider = Tex("slider", 512, 1000);
		// Fills bt_puzzle1 to bt_puzzle8, one per puzzle name. GetField returns null for a missing
		// field, and SetValue then throws.
		for (int i = 1; i <= 8; i++)
			typeof(S_Controlador_GUI_BuidDinos).GetField("bt_puzzle" + i).SetValue(gui, Style("bt_puzzle" + i, 280, 100));
		Placeholders(gui);

		GameObject board = new GameObject("Board_Background");
		board.AddComponent<S_BuildDino_Background>().img_background = Tex("img_background", 1024, 700);
		// z 20 puts the board behind anything placed at z 0.
		board.transform.position = new Vector3(0f, 0f, 20f);
	}

	static void Build_Dinos_Aux()
	{
		// Rebuilding the dinos scene registers the prefabs again, which replaces the earlier
		// Resources entries with fresh objects.
		Build_Dinos();
		S_BuildDino_Aux aux = new GameObject("BuildDino_Aux").AddComponent<S_BuildDino_Aux>();
		// GetComponentsInChildren walks the prefab depth first from its root, so the pieces come
		// back in the order piece0, piece1, piece2.
		S_Piece[] pieces = (Resources.Load("Prefabs/build/" + puzzles[0], typeof(GameObject)) as GameObject).GetComponentsInChildren<S_Piece>();
		aux.pieces = Array.ConvertAll(pieces, piece => piece.img_piece);
		aux.background = Tex("img_background", 1024, 700);
	}
}
