/*
 * Runs a dinosaur-building puzzle screen as a state machine that moves from menu to loading,
 * playing and end. Awake works out the screen scale and letterbox offset, sets up an orthographic
 * camera and moves to Start after a delay. Choosing a puzzle sends Loading_Playing: it builds the
 * puzzle hidden, shuffles its pieces into a vertical slider under possible_pos_parent, and shows
 * everything when Playing follows two seconds later. Vertical swipes in Update change which slider
 * piece may be dragged. The public coroutines Insert_Into_List, Remove_From_List and
 * CheckWinCondition keep slider_pieces, current_selectable_piece and the completion count
 * consistent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Estado_De_Jogo_BuildDinos { Loading_Menu, Loading_Start, Start, Loading_Playing, Playing, End }

public class S_Controlador_BuildDinos : MonoBehaviour
{
    /// <summary>
    /// These initializers read the screen size when the class loads, and Awake recomputes both. The
    /// ratios are relative to a 1280x800 layout, so 1920x1200 gives 1.5 on each axis.
    /// </summary>
    public static float RATIOX = Screen.width / 1280.0f; //1280
    public static float RATIOY = Screen.height / 800.0f; //800
    public static float DPIRATIO = 1;
    /// <summary>
    /// This is one uniform scale chosen in Awake from RATIOY or RATIOX. Sprite scales and
    /// screen-pixel offsets in these scripts are multiplied by it, and it stays 0 until Awake has
    /// run.
    /// </summary>
    public static float ratioScale = 0;

    public string[] total_puzzles;

    /// <summary>
    /// MOVE_LAYER is used as the final z coordinate in Move_Piece.
    /// </summary>
    public static int MOVE_LAYER = 0;
    public static int SELECTOR_LAYER = 2;
    public static int STATIC_LAYER = 1;
    public static int GUI_LAYER1 = 5;
    public static int GUI_LAYER2 = 6;
    public static int GUI_LAYER3 = 7;
    public static int COMPLETE_LAYER = 3;
    public static int BACK_LAYER = 4;

    /// <summary>
    /// CheckWinCondition raises total_completed by one per call, and BuildPuzzle sets total_pieces.
    /// When the two are equal the puzzle is won.
    /// </summary>
    private int total_completed = 0;
    private int total_pieces = 0;

    public Estado_De_Jogo_BuildDinos game_state;
    /// <summary>
    /// Holds the pieces still waiting in the slider, in on-screen order from top to bottom. Only
    /// the entry at current_selectable_piece is marked moveable.
    /// </summary>
    List<S_Piece> slider_pieces = new List<S_Piece>();

    public Transform possible_pos_parent;

    private int current_selectable_piece = 0;
    public bool slider_anim = false;

    /// <summary>
    /// Holds the screen position where a press began on the SliderGUI layer. Vector3.zero means no
    /// swipe is in progress.
    /// </summary>
    private Vector3 inside_slider = Vector2.zero;

    public S_Controlador_GUI_BuidDinos gui_manager;
    [HideInInspector]
    public static Vector3 aspectCorrect;
    public S_Controlador_Audio audio_manager;

    public float aspectRat = (float)Screen.width / Screen.height;
    public float originAspectRat = 1.6f;
    /// <summary>
    /// Stays at -1 until Loading_Playing stores the chosen puzzle index. It indexes
    /// puzzles_complete and picks the piece scale divisor.
    /// </summary>
    private int level = -1;
    GameObject main_parent_inst;
    public string[] puzzles_complete;

    void OnDestroy()
    {

        Debug.Log("Unloading...");
        Resources.UnloadUnusedAssets();
        Debug.Log("Collecting...");
        GC.Collect();
    }

    GameObject LoadPrefab(string name)
    {
        // Because of the as cast, this returns null when the resource is missing or is not a
        // GameObject.
        return Resources.Load("Prefabs/build/" + name, typeof(GameObject)) as GameObject;
    }

    Texture2D LoadTexture(string name)
    {
        return Resources.Load("Prefabs/build/" + name, typeof(Texture2D)) as Texture2D;
    }

    void Awake()
    {
        PlayerPrefs.SetInt("InGame", 0);
        Debug.Log("Unloading...");
        Resources.UnloadUnusedAssets();
        Debug.Log("Collecting...");
        GC.Collect();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        RATIOX = Screen.width / 1280.0f; //1280
        RATIOY = Screen.height / 800.0f; //800

        //AspectCorrection

        aspectRat = (float)Screen.width / Screen.height;
        

        float aspectCorrection = 0;
        // When the screen is wider than 16:10, for example 1920x1080 (1.778), aspectCorrection = 1
        // - 1.6/1.778 = 0.1. For a full-screen camera, aspectCorrect.x is then half of that, 5% of
        // the width or 96 px, and scale follows the height: 1080/800 = 1.35.
        if (aspectRat >= originAspectRat)
        {
            //Letterbox (bars on right and left)
            aspectCorrection = 1f - originAspectRat / aspectRat;
            aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(aspectCorrection / 2f, 0f, 0.0f));
            ratioScale = RATIOY;

        }
        else if (aspectRat < originAspectRat)
        {
            //Pillarbox (bars on top and bottom)
            aspectCorrection = 1f - aspectRat / originAspectRat;
            // When the screen is narrower, for example 1024x768 (1.333), the correction is 1 -
            // 1.333/1.6 ≈ 0.167. That gives aspectCorrect.y ≈ 0.083 × 768 = 64 px, and scale
            // follows the width: 1024/1280 = 0.8.
            aspectCorrect = Camera.main.ViewportToScreenPoint(new Vector3(0f, aspectCorrection / 2f, 0.0f));
            ratioScale = RATIOX;
        }

        Camera.main.orthographic = true;
        // The view is Screen.height/100 world units tall, so one world unit is 100 screen pixels.
        // The pixel layouts below are then mapped into the world with ScreenToWorldPoint.
        Camera.main.orthographicSize = Screen.height / 200f;
        Camera.main.transform.position = Vector3.zero + new Vector3(0f, 0f, -10f);
        Camera.main.transform.rotation = Quaternion.identity;

        // The menu appears after 2 seconds, using the same delayed-switch coroutine as loading.
        StartCoroutine(Load_Playing(Estado_De_Jogo_BuildDinos.Start, 2f));
    }

    public void Start()
    {
        if (S_Controlador_Audio.current_music == null)
        {
            audio_manager.Play_Main_Menu_Music();
        }

    }

    /// <summary>
    /// Each call counts one completed piece, and it acts only when run through StartCoroutine. On
    /// the last piece it plays the win sound, shows the completed image, resets the counter and
    /// switches to End 1.5 seconds later.
    /// </summary>
    public IEnumerator CheckWinCondition()
    {
        total_completed++;
        if (total_pieces == total_completed)
        {
            Play_Win();
            total_completed = 0;

            Show_Puzzle_Completed();

            yield return new WaitForSeconds(1.5f);
            Switch_State(Estado_De_Jogo_BuildDinos.End, null);
        }
    }

    void Show_Puzzle_Completed()
    {
        GameObject new_pos = new GameObject("Completed");
        SpriteRenderer new_spr_renderer = new_pos.AddComponent<SpriteRenderer>();


        // The completed texture is chosen by level and cut as a 1024x1024 rect with a top-left
        // pivot, so the texture must be at least that size.
        new_spr_renderer.sprite = Sprite.Create(LoadTexture(puzzles_complete[level]), new Rect(0f, 0, 1024f, 1024f), new Vector2(0, 1));
        new_pos.transform.localScale = new Vector3(ratioScale, ratioScale, 1f);

        // With ratioScale 1 and no correction, the image's top-left corner sits at screen x = 11 +
        // 30 = 41 and y = Screen.height + 62, just above the top edge. The z of 1 is the distance
        // in front of the camera.
        new_pos.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(ratioScale * 11f + aspectCorrect.x + 30f, Screen.height - (ratioScale * -62f + aspectCorrect.y), 1));
    }

    IEnumerator Load_Playing(Estado_De_Jogo_BuildDinos state, float time_to_load)
    {
        yield return new WaitForSeconds(time_to_load);

        Switch_State(state, null);
    }

    /// <summary>
    /// Each state has its own if block, and only the one matching new_state runs. Inside those
    /// blocks, game_state still holds the previous state until the final assignment.
    /// </summary>
    public void Switch_State(Estado_De_Jogo_BuildDinos new_state, object param)
    {
        if (new_state == Estado_De_Jogo_BuildDinos.Loading_Start)
        {
            game_state = Estado_De_Jogo_BuildDinos.Loading_Start;
        }

        if (new_state == Estado_De_Jogo_BuildDinos.Start)
        {
            // The menu music restarts unless the previous state was Loading_Start.
            if (game_state != Estado_De_Jogo_BuildDinos.Loading_Start)
            {
                audio_manager.Play_Main_Menu_Music();
            }

            // Removes the completed overlay and the frame left from the last puzzle before the
            // menu animates in.
            if (GameObject.Find("Frame_GUI") != null)
            {
                Destroy(GameObject.Find("Frame_GUI"));
            }

            if (GameObject.Find("Completed") != null)
            {
                Destroy(GameObject.Find("Completed"));
            }

            gui_manager.Reset_Menu_Buttons();
            DestroyPuzzle();
            gui_manager.DestroyGUISprites();
            gui_manager.Animate_Menu();
            game_state = Estado_De_Jogo_BuildDinos.Start;
        }

        if (new_state == Estado_De_Jogo_BuildDinos.Loading_Playing)
        {
            gui_manager.Animate_Loading();
            game_state = Estado_De_Jogo_BuildDinos.Loading_Playing;
            // param must be a boxed int puzzle index, because the unboxing cast throws for null or
            // any other type. The same index selects the prefab from total_puzzles.
            level = (int) param;
            BuildPuzzle(LoadPrefab(total_puzzles[(int)param]));
            // The puzzle is built inactive here and revealed when Playing arrives 2 seconds later.
            StartCoroutine(Load_Playing(Estado_De_Jogo_BuildDinos.Playing, 2f));
            audio_manager.Play_Ingame_Music();
        }

        if (new_state == Estado_De_Jogo_BuildDinos.Playing)
        {

            // Switching to Playing while already Playing rebuilds the puzzle for the index in
            // param. Coming from Loading_Playing, param is ignored and the puzzle already built is
            // shown.
            if (game_state == Estado_De_Jogo_BuildDinos.Playing)
            {
                gui_manager.Animate_Loading();
                level = (int)param;
                DestroyPuzzle();
                BuildPuzzle(LoadPrefab(total_puzzles[(int)param]));
            }

            gui_manager.DrawGUISprites();

            // main_parent_inst is the root BuildPuzzle left inactive.
            main_parent_inst.SetActive(true);

            game_state = Estado_De_Jogo_BuildDinos.Playing;
        }

        if (new_state == Estado_De_Jogo_BuildDinos.End)
        {
            gui_manager.Reset_Menu_Buttons();
            game_state = Estado_De_Jogo_BuildDinos.End;
            StartCoroutine(gui_manager.Animate_Victory());
        }
    }

    void DestroyPuzzle()
    {
        // Slider pieces are moved out of possible_pos_parent up to Main_Parent, and then
        // possible_pos_parent is detached. That way the pieces are destroyed along with
        // Main_Parent, while the slider holder survives to be reused by the next BuildPuzzle.
        foreach (S_Piece pedaco in slider_pieces)
        {
            pedaco.transform.parent = possible_pos_parent.parent;
        }
        possible_pos_parent.parent = null;
        Destroy(GameObject.Find("Main_Parent"));
        slider_pieces.Clear();
        current_selectable_piece = 0;
    }

    void BuildPuzzle(GameObject puzzle_prefab)
    {
        total_completed = 0;
        total_pieces = 0;

        GameObject main_parent = new GameObject("Main_Parent");
        // Resets the reused slider holder to the origin, undoing any scrolling from the last
        // puzzle, and puts it under the new root.
        possible_pos_parent.transform.position = Vector3.zero;
        possible_pos_parent.parent = main_parent.transform;

        GameObject inst_puzzle_prefab = Instantiate(puzzle_prefab);
        inst_puzzle_prefab.transform.parent = main_parent.transform;

        // The prefab must have a child named PuzzlePieces. Every S_Piece found beneath it counts
        // toward total_pieces.
        S_Piece[] lista_peças = inst_puzzle_prefab.transform.Find("PuzzlePieces").GetComponentsInChildren<S_Piece>();

        total_pieces = lista_peças.Length;


        foreach (S_Piece peça in lista_peças)
        {
            peça.BuildSprite();
            peça.gameObject.transform.position = new Vector3(1000f, 1650f, 1000f);
            // Pieces in the slider are shrunk by level: levels below 2 (including -1) divide by
            // 2.15, levels 2–3 by 1.55, and higher levels by 1.25. Remove_From_List multiplies by
            // the same factor, so a piece regains its full size when taken out.
            if (level < 2)
            {
                peça.transform.localScale = peça.transform.localScale / 2.15f;
            }
            else if (level < 4)
            {
                peça.transform.localScale = peça.transform.localScale / 1.55f;
            }
            else
            {
                peça.transform.localScale = peça.transform.localScale / 1.25f;
            }
        }

        slider_pieces.Clear();
        slider_pieces.AddRange(lista_peças);

        // The shuffle sets the slider order; the next loop lays the pieces out top to bottom in
        // that order.
        Randomize(slider_pieces);

        for (int i = 0; i < slider_pieces.Count; i++)
        {
            // Slot i is placed at screen x = 1137.5·r + aspectCorrect.x − 15 and y = Screen.height
            // − (r·(400 + 250i) + aspectCorrect.y) − 0.5r. With r = 1 on an 800 px screen, slots 0
            // and 1 fall at y 399.5 and 149.5. The z of 10 is the distance from the camera.
            slider_pieces[i].transform.position = Camera.main.ScreenToWorldPoint(new
                                                                                    Vector3(ratioScale * 1250f + aspectCorrect.x + -112.5f * ratioScale - 15,
                                                                                        Screen.height - (ratioScale * (400 + 250 * (i)) + aspectCorrect.y) - 0.5f * ratioScale, 10f));
            slider_pieces[i].transform.parent = possible_pos_parent;
        }

        // size_slider_anim.y is the world step between neighbouring slots, which is negative
        // because later slots are lower: −2.5 units for r = 1. The x and z come from slot 0. This
        // needs at least two pieces.
        size_slider_anim = new Vector3(slider_pieces[0].transform.position.x,
                                        slider_pieces[1].transform.position.y - slider_pieces[0].transform.position.y,
                                        slider_pieces[0].transform.position.z);

        current_selectable_piece = 0;
        slider_pieces[0].moveable = true;

        // Calls SetPosition on every object under the new root. Objects without that method are
        // skipped because of DontRequireReceiver.
        main_parent.BroadcastMessage("SetPosition", SendMessageOptions.DontRequireReceiver);

        inst_puzzle_prefab.transform.position = new Vector2(inst_puzzle_prefab.transform.position.x + 0.3f, inst_puzzle_prefab.transform.position.y);

        main_parent_inst = main_parent;

        // Kept inactive until Switch_State reaches Playing.
        main_parent_inst.SetActive(false);

    }

    /// <summary>
    /// An in-place Fisher–Yates shuffle: walking n down from the end, each slot is swapped with a
    /// random index from 0 to n, so every order is equally likely.
    /// </summary>
    void Randomize(List<S_Piece> lista_peças)
    {
        System.Random rnd = new System.Random();

        int n = lista_peças.Count;
        while (n > 1)
        {
            n--;
            int j = rnd.Next(n + 1);
            S_Piece tmp = lista_peças[j];
            lista_peças[j] = lista_peças[n];
            lista_peças[n] = tmp;
        }
    }

    /// <summary>
    /// Puts a piece back at the bottom of the slider. A piece already in the list is ignored.
    /// Otherwise it is shrunk and moved almost at once (speed 1000) to a y one slot step below the
    /// holder for every piece already listed.
    /// </summary>
    public IEnumerator Insert_Into_List(S_Piece piece)
    {
        if (slider_pieces.IndexOf(piece) != -1)
        {
            yield break;
        }

        piece.moveable = false;

        if (level < 2)
        {
            piece.transform.localScale = piece.transform.localScale / 2.15f;
        }
        else if (level < 4)
        {
            piece.transform.localScale = piece.transform.localScale / 1.55f;
        }
        else
        {
            piece.transform.localScale = piece.transform.localScale / 1.25f;
        }

        Vector3 destination = new Vector3(size_slider_anim.x,
                                            possible_pos_parent.transform.position.y + size_slider_anim.y * slider_pieces.Count,
                                            size_slider_anim.z);
        Debug.Log(destination);
        StartCoroutine(Move_Object(piece.transform, destination, 1000));

        slider_pieces.Add(piece);
        // A piece becomes moveable only if it is the sole entry; otherwise the current selection
        // stays.
        if (slider_pieces.Count == 1)
        {
            piece.moveable = true;
        }
        piece.transform.parent = possible_pos_parent;
        Play_Swipe();

        yield return 0;
    }

    /// <summary>
    /// Only the currently selectable piece can leave the slider. Its list entry is removed, it
    /// moves one level up the hierarchy out of the slider holder, and its scale is multiplied back
    /// by the level factor.
    /// </summary>
    public IEnumerator Remove_From_List(S_Piece piece)
    {
        if (slider_pieces.IndexOf(piece) != current_selectable_piece)
        {
            yield break;
        }

        if (current_selectable_piece < 0)
            yield break;

        slider_pieces.RemoveAt(current_selectable_piece);

        piece.transform.parent = piece.transform.parent.parent;

        if (level < 2)
        {
            piece.transform.localScale = piece.transform.localScale * 2.15f;
        }
        else if (level < 4)
        {
            piece.transform.localScale = piece.transform.localScale * 1.55f;
        }
        else
        {
            piece.transform.localScale = piece.transform.localScale * 1.25f;
        }

        if (slider_pieces.Count > 0)
        {
            // If pieces remain below the removed slot, each slides up one step into the gap, since
            // subtracting the negative step raises it. If the last piece was removed, the holder
            // moves down one step and the selection falls back to the new last piece.
            if (current_selectable_piece < slider_pieces.Count)
            {
                for (int i = (current_selectable_piece); i < slider_pieces.Count; i++)
                {
                    StartCoroutine(Move_Object(slider_pieces[i].transform, slider_pieces[i].transform.position - new Vector3(0, size_slider_anim.y, 0), 6));
                }
            }
            else
            {
                StartCoroutine(Move_Object(possible_pos_parent.transform, possible_pos_parent.transform.position + new Vector3(0, size_slider_anim.y, 0), 6));
                current_selectable_piece--;               
            }
            slider_pieces[current_selectable_piece].moveable = true;
        }
        else
        {
            // With the slider empty, the holder's y is reset to 0.
            possible_pos_parent.transform.position = new Vector3(possible_pos_parent.transform.position.x, 0, possible_pos_parent.transform.position.z);
        }

        Play_Bt_Grab_Piece();
        yield return 0;
    }

    public void Play_Bt_Back()
    {
        audio_manager.Play_Bt_Back();
    }

    public void Play_Bt_Next()
    {
        audio_manager.Play_Bt_Next();
    }

    public void Play_Bt_Yes()
    {
        audio_manager.Play_Bt_Yes();
    }

    public void Play_Bt_No()
    {
        audio_manager.Play_Bt_No();
    }

    public void Play_Swipe()
    {
        audio_manager.Play_Swipe();
    }

    public void Play_Bt_Reset()
    {
        audio_manager.Play_Bt_No();
    }

    public void Play_Bt_Menu()
    {
        audio_manager.Play_Bt_Menu();
    }

    public void Play_Bt_Grab_Piece()
    {
        audio_manager.Play_Bt_Grab_Piece();
    }

    public void Play_Bt_Drop_Piece()
    {
        audio_manager.Play_Bt_Drop_Piece();
    }

    public void Play_Bt_Correct()
    {
        audio_manager.Play_Bt_Correct();
    }


    public void Play_Win()
    {
        StartCoroutine(audio_manager.Play_Win());
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Home))
        {
            PlayerPrefs.SetInt("ad", 0);
        }

        if (Input.GetKey(KeyCode.Menu))
        {
            PlayerPrefs.SetInt("ad", 0);
        }
        
        // A swipe starts only when the press lands on a collider in the SliderGUI layer while
        // slider_anim is false.
        if (Input.GetMouseButtonDown(0) && !slider_anim && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), 1 << LayerMask.NameToLayer("SliderGUI")) != null)
        {
            inside_slider = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (!slider_anim && inside_slider != Vector3.zero && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition), 1 << LayerMask.NameToLayer("SliderGUI")) != null)
            {
                Vector3 new_move = Input.mousePosition - inside_slider;
                Play_Swipe();

                // The swipe needs at least 100 screen pixels of vertical drag. Up selects the
                // next, lower piece and down selects the previous one, while shorter drags only
                // play the swipe sound.
                if (new_move.y >= 100f)
                {
                    Debug.Log("go up");
                    Move_Slider(true);
                }
                else if (new_move.y <= -100f)
                {
                    Debug.Log("go down");
                    Move_Slider(false);
                }

            }

            inside_slider = Vector2.zero;
        }

        // Escape on the menu sets InGame to 1 and loads scene 0. From Playing or End, it returns
        // to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (game_state == Estado_De_Jogo_BuildDinos.Start)
            {
                PlayerPrefs.SetInt("InGame", 1);
                Application.LoadLevel(0);
            }
            if (game_state == Estado_De_Jogo_BuildDinos.Playing || game_state == Estado_De_Jogo_BuildDinos.End)
            {
                Switch_State(Estado_De_Jogo_BuildDinos.Start, null);
            }
        }

    }

    /// <summary>
    /// Moves from the starting position to the destination over about 1/speed seconds, so speed 6
    /// takes about 0.17 s. The last step can push i past 1, but Vector3.Lerp clamps it, so the
    /// object ends exactly at the destination.
    /// </summary>
    IEnumerator Move_Object(Transform piece, Vector3 destination, float speed)
    {
        float i = 0;
        Vector3 startPos = piece.transform.position;
        while (i < 1)
        {
            i += Time.deltaTime * speed;
            piece.transform.position = Vector3.Lerp(startPos, destination, i);
            yield return 0;
        }
    }

    private Vector3 size_slider_anim = Vector3.zero;

    /// <summary>
    /// The selection is clamped at both ends of the list. At an end the holder does not move and
    /// the same piece is simply marked moveable again. Otherwise an upward swipe raises the holder
    /// one step and a downward swipe lowers it, keeping the selected piece in the same on-screen
    /// spot.
    /// </summary>
    void Move_Slider(bool up)
    {
        if (slider_pieces.Count == 0)
        {
            return;
        }

        if (up)
        {
            slider_pieces[current_selectable_piece].moveable = false;
            current_selectable_piece++;
            if (current_selectable_piece > slider_pieces.Count - 1)
            {
                current_selectable_piece = slider_pieces.Count - 1;
            }
            else
            {
                StartCoroutine(Move_Object(possible_pos_parent.transform, possible_pos_parent.transform.position - new Vector3(0, size_slider_anim.y, 0), 6));
            }
            slider_pieces[current_selectable_piece].moveable = true;
        }
        else
        {
            slider_pieces[current_selectable_piece].moveable = false;
            current_selectable_piece--;
            if (current_selectable_piece < 0)
            {
                current_selectable_piece = 0;
            }
            else
            {
                StartCoroutine(Move_Object(possible_pos_parent.transform, possible_pos_parent.transform.position + new Vector3(0, size_slider_anim.y, 0), 6));
            }
            slider_pieces[current_selectable_piece].moveable = true;
        }
    }


    /// <summary>
    /// A speed of −1 jumps straight to new_pos. While moving, z is held at its starting value, and
    /// once the move finishes it is set to MOVE_LAYER.
    /// </summary>
    IEnumerator Move_Piece(S_Piece piece, Vector3 new_pos, float speed)
    {
        float i = 0;

        Vector3 start_pos = piece.transform.position;

        while (i < 1)
        {
            if (speed == -1)
            {
                i = 1;
            }
            else
            {
                i += Time.deltaTime * speed;
            }
            piece.transform.position = Vector3.Lerp(start_pos, new_pos, i);
            piece.transform.position = new Vector3(piece.transform.position.x, piece.transform.position.y, start_pos.z);
            yield return 0;
        }

        piece.transform.position = new Vector3(piece.transform.position.x, piece.transform.position.y, MOVE_LAYER);
    }




}
