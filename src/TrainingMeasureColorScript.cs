using UnityEngine;

public class TrainingMeasureColorScript : MonoBehaviour
{
   

    float ScaleX;

    SpriteRenderer Clr;
    // Start is called before the first frame update
    void Start()
    {
        Clr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        ScaleX = transform.localScale.x;

        // Red and green drop together as scale grows. At 1.5 the color is (0.5, 0.5, 1).
        Clr.color = new Color(2 - ScaleX, 2 - ScaleX, 1, 1);
    }
}
