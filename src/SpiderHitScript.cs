using UnityEngine;
using UnityEngine.SceneManagement;

public class SpiderHitScript : MonoBehaviour
{
    

    public GameObject Smash,net;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// This fires only if the object has a collider.
    /// </summary>
    private void OnMouseDown()
    {
        GameObject smash = Instantiate(Smash, transform.position , Quaternion.identity);
        // The spider is deactivated rather than destroyed. The net is destroyed.
        gameObject.SetActive(false);
        Destroy(net);
        // The smash effect is removed after one second.
        Destroy(smash,1f);
    }

    
}
