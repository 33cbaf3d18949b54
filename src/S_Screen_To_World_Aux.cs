using UnityEngine;

/// <summary>
/// Layout aid: while the left button is held on this sprite it follows the mouse, and on release it
/// logs the sprite's position in the 1280x800 layout units that a piece's place is given in.
/// </summary>
public class S_Screen_To_World_Aux : MonoBehaviour
{
    private bool dragging = false;

    void Start()
    {
        gameObject.AddComponent<BoxCollider2D>();
    }

    void Update()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) && Physics2D.OverlapPoint(mouse) == GetComponent<Collider2D>())
            dragging = true;

        if (!dragging)
            return;

        transform.position = new Vector3(mouse.x, mouse.y, transform.position.z);

        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
            // The inverse of the controller's layout-to-world formula.
            Vector3 screen = Camera.main.WorldToScreenPoint(transform.position);
            Vector2 layout = new Vector2(screen.x / S_Controlador_BuildDinos.ratioScale - S_Controlador_BuildDinos.aspectCorrect.x,
                                         (Screen.height - screen.y) / S_Controlador_BuildDinos.ratioScale - S_Controlador_BuildDinos.aspectCorrect.y);
            Debug.Log(name + " " + layout.x + " " + layout.y);
        }
    }
}
