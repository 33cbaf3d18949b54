using UnityEngine;

/// <summary>
/// Turns the assigned texture into a centre-pivoted sprite on this same object.
/// </summary>
public class S_BuildDino_Background : MonoBehaviour
{
    public Texture2D img_background;

    // Use this for initialization
    void Start()
    {
        Sprite new_sprite = Sprite.Create(img_background, new Rect(0f, 0, img_background.width, img_background.height), new Vector2(0.5f, 0.5f));
        // AddComponent is used with no check, so this object must not already carry a
        // SpriteRenderer.
        SpriteRenderer new_spr_renderer = this.gameObject.AddComponent<SpriteRenderer>();

        new_spr_renderer.sprite = new_sprite;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
