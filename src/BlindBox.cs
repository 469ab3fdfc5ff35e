using UnityEngine;

/// <summary>
/// Hides this sprite while the player is inside it and shows it again when they leave.
/// </summary>
public class BlindBox : MonoBehaviour
{
    SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            // Alpha 0 keeps the renderer and collider active and only makes the sprite
            // transparent.
            sr.color = new Color(1, 1, 1, 0);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            sr.color = new Color(1, 1, 1, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
