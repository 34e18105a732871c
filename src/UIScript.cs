/*
 * Each frame, writes the current stage's progress toward its goal into txtEggTime, reading the
 * stage flags and counters from GameManager. If several flags were true, the later block would
 * win.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour
{
    public Text txtEggTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.IsEgg)
        {
            // The "#,#" format turns zero into an empty string, so zero is written out by hand.
            if (GameManager.EggTime == 0)
            {
                txtEggTime.text = "0/50,000";
            }
            else
            {
                // For example, 12345 shows as "12,345/50,000".
                txtEggTime.text = GameManager.EggTime.ToString("#,#") + "/50,000";
            }
                
        }

        if (GameManager.IsBabyDragon)
        {
            if (GameManager.BabyTime == 0)
            {
                txtEggTime.text = "0/140,000";
            }
            else
            {
                txtEggTime.text = GameManager.BabyTime.ToString("#,#") + "/140,000";
            }
        }

        if (GameManager.IsTeenDragon)
        {
            if (GameManager.TeenTime == 0)
            {
                txtEggTime.text = "0/200,000";
            }
            else
            {
                txtEggTime.text = GameManager.TeenTime.ToString("#,#") + "/200,000";
            }
        }

        
    }
}
