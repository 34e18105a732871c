/*
 * Lets the player drag this fire, which adds to TeenTime while it moves, and fades it out on
 * release.
 */
using UnityEngine;

public class WildFireMoveScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    private void OnMouseDrag()
    {
        // Keeping the object's screen depth makes the cursor map back onto the same plane.
        float ZPos = Camera.main.WorldToScreenPoint(transform.position).z;

        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ZPos));

        // This runs once per drag frame, so 60 frames add 3.
        GameManager.TeenTime += 0.05f;
    }

    private void OnMouseUp()
    {
        GetComponent<ParticleSystem>().Stop();
        Destroy(GameObject.Find("flareMin"));
        
        // The delay lets the stopped particles die out first.
        Destroy(gameObject , 2.2f);
    }

    private void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
    }
    
}
