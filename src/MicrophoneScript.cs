using UnityEngine;

/// <summary>
/// On the "Microphone" object. Hands on its AudioSource, the playback of the player's voice.
/// </summary>
public class MicrophoneScript : MonoBehaviour
{
    public static AudioSource aud;

    void Start()
    {
        aud = GetComponent<AudioSource>();
    }
}
