using UnityEngine;

/// <summary>
/// This holds no logic. Both Unity callbacks are empty.
/// </summary>
public class StrawScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
