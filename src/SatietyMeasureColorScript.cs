using UnityEngine;

/// <summary>
/// Tints the sprite by its own x-scale. At scale 1.5 the color is (1, 0.5, 1).
/// </summary>
public class SatietyMeasureColorScript : MonoBehaviour
{
    
    float ScaleX;

    SpriteRenderer Clr; 
    // Start is called before the first frame update
    void Start()
    {
        // Expects a SpriteRenderer on the same object.
        Clr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        ScaleX = transform.localScale.x;

        Clr.color = new Color(1, 2 - ScaleX, 1, 1);
    }
}
