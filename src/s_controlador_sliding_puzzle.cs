using System;
using System.Collections;
using UnityEngine;

public enum Estado_De_Jogo { Intro, Loading_Game, Difficulty, Playing, Paused, End, End2 }

public enum Dificuldade { Easy, Medium, Hard }

/// <summary>
/// Drives the sliding puzzle: intro, difficulty menu, the board of tiles cut from the chosen
/// picture with one gap, the clock, the medal and the end screens.
/// </summary>
public class s_controlador_sliding_puzzle : MonoBehaviour
{
	public static float RATIOX = Screen.width / 1280f;
	public static float RATIOY = Screen.height / 800f;
	public static float DPIRATIO = 1f;
	public static float ratioScale = 0f;
	[HideInInspector]
	public static Vector3 aspectCorrect;

	public float aspectRat = (float)Screen.width / Screen.height;
	public float originAspectRat = 1.6f;

	public Estado_De_Jogo game_state;
	// 1 to 3: Easy, Medium, Hard.
	public int level;
	// 0 bronze, 1 silver, 2 gold, any other value none.
	public int my_medal = -1;

	// Each level's three medal times in seconds, gold first.
	public float[] highscore_easy;
	public float[] highscore_medium;
	public float[] highscore_hard;

	// One picture for each row of the difficulty menu.
	public Texture2D[] imagens_puzzle;
	public Texture2D imagem_puzzle;
	public Texture2D imagem_win_puzzle;

	public s_controlador_gui gui_manager;
	public S_Controlador_Audio audio_manager;

	// The board in layout units, where Paused shows the whole picture.
	private Rect board_rect = new Rect(240f, 0f, 800f, 800f);
	private int grid_size;
	// tabuleiro[cell] is the tile in that cell, or -1 for the gap.
	private int[] tabuleiro;
	private GameObject[] pecas;
	private GameObject board_parent;

	void Awake()
	{
		PlayerPrefs.SetInt("InGame", 0);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		RATIOX = Screen.width / 1280f;
		RATIOY = Screen.height / 800f;
		aspectRat = (float)Screen.width / Screen.height;

		if (aspectRat >= originAspectRat)
		{
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3((1f - originAspectRat / aspectRat) / 2f, 0f, 0f));
			ratioScale = RATIOY;
		}
		else
		{
			aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(0f, (1f - aspectRat / originAspectRat) / 2f, 0f));
			ratioScale = RATIOX;
		}

		Camera.main.orthographic = true;
		Camera.main.orthographicSize = Screen.height / 200f;
		Camera.main.transform.position = new Vector3(0f, 0f, -10f);
		Camera.main.transform.rotation = Quaternion.identity;

		// The intro shows for 2 s before the difficulty menu.
		StartCoroutine(Load_Playing(Estado_De_Jogo.Difficulty, 2f));
	}

	void Start()
	{
		if (S_Controlador_Audio.current_music == null)
			audio_manager.Play_Main_Menu_Music();
	}

	IEnumerator Load_Playing(Estado_De_Jogo state, float time_to_load)
	{
		yield return new WaitForSeconds(time_to_load);
		StartCoroutine(SwitchState(state, null));
	}

	/// <summary>
	/// Loading_Game takes the menu's int[]{column, row}: the column is the difficulty, the row the
	/// picture.
	/// </summary>
	public IEnumerator SwitchState(Estado_De_Jogo novo_estado, object param)
	{
		if (novo_estado == Estado_De_Jogo.Difficulty)
		{
			audio_manager.Play_Main_Menu_Music();
			DestroyBoard();
			gui_manager.Animate_Menu();
			game_state = Estado_De_Jogo.Difficulty;
		}

		if (novo_estado == Estado_De_Jogo.Loading_Game)
		{
			int[] escolha = (int[])param;
			level = escolha[0] + 1;
			imagem_puzzle = imagens_puzzle[escolha[1]];
			imagem_win_puzzle = imagem_puzzle;
			my_medal = -1;
			gui_manager.counter_clock = 0f;
			BuildBoard();
			board_parent.SetActive(false);
			gui_manager.Animate_Loading(1f);
			audio_manager.Play_Ingame_Music();
			game_state = Estado_De_Jogo.Loading_Game;
		}

		if (novo_estado == Estado_De_Jogo.Playing)
		{
			board_parent.SetActive(true);
			game_state = Estado_De_Jogo.Playing;
		}

		if (novo_estado == Estado_De_Jogo.Paused)
		{
			board_parent.SetActive(false);
			game_state = Estado_De_Jogo.Paused;
		}

		if (novo_estado == Estado_De_Jogo.End)
		{
			// Frees the next button, which ignores presses while the menu's press is pending.
			gui_manager.Reset_Menu_Buttons();
			game_state = Estado_De_Jogo.End;
			gui_manager.StartCoroutine(gui_manager.Animate_Victory());
		}

		if (novo_estado == Estado_De_Jogo.End2)
		{
			board_parent.SetActive(false);
			gui_manager.Animate_End2();
			game_state = Estado_De_Jogo.End2;
		}
		yield return 0;
	}

	void BuildBoard()
	{
		DestroyBoard();
		grid_size = level + 2;
		int total = grid_size * grid_size;
		float tex_cell = imagem_puzzle.width / (float)grid_size;
		float escala = board_rect.width / grid_size * ratioScale / tex_cell;

		board_parent = new GameObject("Board");
		tabuleiro = new int[total];
		pecas = new GameObject[total - 1];

		for (int i = 0; i < total - 1; i++)
		{
			GameObject peca = new GameObject("Tile_" + i);
			SpriteRenderer spr_renderer = peca.AddComponent<SpriteRenderer>();
			// Sprite rects count from the texture's bottom-left; tile 0 is the top-left cell.
			spr_renderer.sprite = Sprite.Create(imagem_puzzle, new Rect((i % grid_size) * tex_cell, imagem_puzzle.height - (i / grid_size + 1) * tex_cell, tex_cell, tex_cell), new Vector2(0.5f, 0.5f));
			peca.transform.localScale = new Vector3(escala, escala, 1f);
			peca.AddComponent<BoxCollider2D>();
			peca.transform.parent = board_parent.transform;
			pecas[i] = peca;
			tabuleiro[i] = i;
		}
		tabuleiro[total - 1] = -1;

		Baralhar();

		for (int celula = 0; celula < total; celula++)
		{
			if (tabuleiro[celula] != -1)
				pecas[tabuleiro[celula]].transform.position = Posicao_Celula(celula);
		}
	}

	void DestroyBoard()
	{
		if (board_parent != null)
			Destroy(board_parent);
	}

	/// <summary>
	/// Shuffles by legal moves of the gap, never straight back, so the board can always be solved.
	/// </summary>
	void Baralhar()
	{
		int vazio = tabuleiro.Length - 1;
		int anterior = -1;
		for (int i = 0; i < 50 * tabuleiro.Length || Resolvido(); i++)
		{
			int[] vizinhos = { vazio - grid_size, vazio + grid_size, vazio % grid_size > 0 ? vazio - 1 : -1, vazio % grid_size < grid_size - 1 ? vazio + 1 : -1 };
			int escolhida = vizinhos[UnityEngine.Random.Range(0, 4)];
			if (escolhida < 0 || escolhida >= tabuleiro.Length || escolhida == anterior)
				continue;
			tabuleiro[vazio] = tabuleiro[escolhida];
			tabuleiro[escolhida] = -1;
			anterior = vazio;
			vazio = escolhida;
		}
	}

	bool Resolvido()
	{
		for (int i = 0; i < tabuleiro.Length - 1; i++)
		{
			if (tabuleiro[i] != i)
				return false;
		}
		return true;
	}

	Vector3 Posicao_Celula(int celula)
	{
		float lado = board_rect.width / grid_size;
		float x = board_rect.x + (celula % grid_size + 0.5f) * lado;
		float y = board_rect.y + (celula / grid_size + 0.5f) * lado;
		return Camera.main.ScreenToWorldPoint(new Vector3(ratioScale * (x + aspectCorrect.x), Screen.height - ratioScale * (y + aspectCorrect.y), 10f));
	}

	/// <summary>
	/// Slides a tile beside the gap into it; any other tile stays.
	/// </summary>
	void Move_Tile(int peca)
	{
		int celula = Array.IndexOf(tabuleiro, peca);
		int vazio = Array.IndexOf(tabuleiro, -1);
		if (peca < 0 || Mathf.Abs(celula / grid_size - vazio / grid_size) + Mathf.Abs(celula % grid_size - vazio % grid_size) != 1)
			return;

		tabuleiro[vazio] = peca;
		tabuleiro[celula] = -1;
		pecas[peca].transform.position = Posicao_Celula(vazio);

		if (Resolvido())
		{
			Play_Win();
			my_medal = Medalha(gui_manager.counter_clock);
			StartCoroutine(SwitchState(Estado_De_Jogo.End, null));
		}
	}

	/// <summary>
	/// 2 gold, 1 silver, 0 bronze for a time within the level's limits, -1 past them all.
	/// </summary>
	int Medalha(float segundos)
	{
		float[] tempos = level == 1 ? highscore_easy : level == 2 ? highscore_medium : highscore_hard;
		for (int i = 0; i < 3; i++)
		{
			if (segundos <= tempos[i])
				return 2 - i;
		}
		return -1;
	}

	void Update()
	{
		if (game_state == Estado_De_Jogo.Playing)
		{
			gui_manager.counter_clock += Time.deltaTime;

			if (Input.GetMouseButtonDown(0))
			{
				Collider2D tocado = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (tocado != null)
					Move_Tile(Array.IndexOf(pecas, tocado.gameObject));
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (game_state == Estado_De_Jogo.Difficulty)
			{
				PlayerPrefs.SetInt("InGame", 1);
				Application.LoadLevel(0);
			}
			else if (game_state != Estado_De_Jogo.Intro && game_state != Estado_De_Jogo.Loading_Game)
			{
				StartCoroutine(SwitchState(Estado_De_Jogo.Difficulty, null));
			}
		}
	}

	public void Play_Bt_Menu()
	{
		audio_manager.Play_Bt_Menu();
	}

	public void Play_Bt_Back()
	{
		audio_manager.Play_Bt_Back();
	}

	public void Play_Bt_Next()
	{
		audio_manager.Play_Bt_Next();
	}

	public void Play_Bt_Help()
	{
		audio_manager.Play_Bt_Yes();
	}

	public void Play_Win()
	{
		StartCoroutine(audio_manager.Play_Win());
	}
}
