/*
 * Turns each texture in pieces, and then the background, into a sprite on its own new GameObject.
 * Each sprite is scaled by the controller's shared ratioScale and gets an S_Screen_To_World_Aux
 * component.
 */
using UnityEngine;

public class S_BuildDino_Aux : MonoBehaviour
{
    public Texture2D[] pieces;
    public Texture2D background;

    // Use this for initialization
    void Start()
    {
        foreach (Texture2D piece in pieces)
        {
            BuildSprite(piece);

        }

        BuildSprite(background);
    }

    void BuildSprite(Texture2D piece)
    {
        // The rect covers the whole texture and the pivot is its centre.
        Sprite new_sprite = Sprite.Create(piece, new Rect(0f, 0, piece.width, piece.height), new Vector2(0.5f, 0.5f));
        GameObject new_pos = new GameObject(piece.name);
        SpriteRenderer new_spr_renderer = new_pos.AddComponent<SpriteRenderer>();

        new_spr_renderer.sprite = new_sprite;
        new_pos.transform.localScale = new Vector3(S_Controlador_BuildDinos.ratioScale, S_Controlador_BuildDinos.ratioScale, 1f);

        new_pos.AddComponent<S_Screen_To_World_Aux>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
