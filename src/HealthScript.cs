using UnityEngine;

/// <summary>
/// Draws the health bar with IMGUI at the object's screen position, and only while renderObject is
/// visible to a camera.
/// </summary>
public class HealthScript : MonoBehaviour
{
    public Vector2 positionOffset;

    public Texture2D bgTexture;
    public Texture2D barTexture;

    public float width = 28f;
    public float height = 4f;

    //Renders bar maily for enemies, once enemy is in the screen
    public GameObject renderObject;

    private float health;

    void Start()
    {      
    }

    void OnGUI()
    {

        if (Constants.isGameOver == true)
            return;

        // The bar is drawn 0.01 above positionOffset on each call; the field itself is left as set.
        Vector2 positionOffset = new Vector2(this.positionOffset.x, this.positionOffset.y - 0.01f);
        Vector3 position = Camera.main.WorldToScreenPoint(transform.position);
        // WorldToScreenPoint measures y from the bottom of the screen and GUI measures it from the
        // top, so y is flipped.
        position.y = Screen.height - position.y;

        if (this.renderObject.renderer.isVisible == true)
        {
           GUI.DrawTexture(new Rect(position.x + positionOffset.x, position.y+positionOffset.y, width, height + 4f), bgTexture, ScaleMode.ScaleAndCrop, true, 0f);
           // health is a fraction of the full width: 0.5 with width 28 draws a bar 14 px wide. It
           // is drawn 2 px down inside a background 4 px taller than the bar.
           GUI.DrawTexture(new Rect(position.x + positionOffset.x, position.y + positionOffset.y + 2f, width * health, height), barTexture, ScaleMode.ScaleAndCrop, true, 0f);
        }
           
     
    }

    public void setHealth(float pHealth)
    {
        // Negative values are clamped to 0. Values above 1 are not capped, so the bar can be wider
        // than its background.
        health = pHealth <= 0 ? 0 : pHealth;
    }

}
