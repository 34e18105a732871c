using UnityEngine;
using System;

public class SkyScript : MonoBehaviour
{
    public Sprite[] SkySprite;

    SpriteRenderer Sprt;
    // Start is called before the first frame update
    void Start()
    {
        Sprt = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
       
        // Hours 20–23 show SkySprite[1], and hours 0–19 show SkySprite[0]. The array needs at
        // least two entries.
        if (DateTime.Now.Hour > 19)
        {
            Sprt.sprite = SkySprite[1];
            
        }

        if (DateTime.Now.Hour < 20)
        {
            Sprt.sprite = SkySprite[0];
        }
           
        
    }
}
