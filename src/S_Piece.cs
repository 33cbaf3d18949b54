using UnityEngine;

/// <summary>
/// One jigsaw piece: its texture and its place on the board in 1280x800 layout units. Only a
/// moveable piece can be taken; it follows the mouse while the button is held, snaps into its place
/// when let go near it, and otherwise goes back into the slider.
/// </summary>
public class S_Piece : MonoBehaviour
{
    public Texture2D img_piece;
    public Vector2 final_pos;
    public bool moveable = false;

    /// <summary>
    /// How near its place, in layout units, a piece must be let go to snap there.
    /// </summary>
    public float snap_distance = 50f;

    private Vector3 world_pos;
    private bool dragging = false;
    private S_Controlador_BuildDinos manager;

    void Start()
    {
        manager = FindObjectOfType<S_Controlador_BuildDinos>();
    }

    public void BuildSprite()
    {
        SpriteRenderer spr_renderer = gameObject.AddComponent<SpriteRenderer>();
        spr_renderer.sprite = Sprite.Create(img_piece, new Rect(0f, 0, img_piece.width, img_piece.height), new Vector2(0.5f, 0.5f));
        transform.localScale = new Vector3(S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1f);

        gameObject.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Turns the place on the board into a world point, the way the controller does for the slider.
    /// </summary>
    void SetPosition()
    {
        world_pos = Camera.main.ScreenToWorldPoint(new Vector3(S_Controlador_BuildDinos.ratioScale * (final_pos.x + S_Controlador_BuildDinos.aspectCorrect.x),
                                                               Screen.height - S_Controlador_BuildDinos.ratioScale * (final_pos.y + S_Controlador_BuildDinos.aspectCorrect.y), 10f));
    }

    void Update()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) && moveable && GetComponent<Collider2D>().OverlapPoint(mouse))
        {
            dragging = true;
            manager.StartCoroutine(manager.Remove_From_List(this));
        }

        if (!dragging)
            return;

        transform.position = new Vector3(mouse.x, mouse.y, transform.position.z);

        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
            manager.Play_Bt_Drop_Piece();

            if (Vector2.Distance(transform.position, world_pos) <= snap_distance * S_Controlador_BuildDinos.ratioScale / 100f)
            {
                transform.position = world_pos;
                moveable = false;
                manager.Play_Bt_Correct();
                manager.StartCoroutine(manager.CheckWinCondition());
            }
            else
            {
                manager.StartCoroutine(manager.Insert_Into_List(this));
            }
        }
    }
}
