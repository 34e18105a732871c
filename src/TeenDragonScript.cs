/*
 * Runs the teen dragon stage. On start it marks this stage in GameManager's shared flags, exposes
 * its animator and the AudioObject's source through statics, and starts two self-rescheduling
 * Invoke loops for smoke and voice lines. Taps make it hop, count training and breathe fire
 * depending on height. Once GameManager.TeenTime reaches FinalCrack, it resets saved progress to
 * the egg stage, destroys the scene's objects by name and spawns Final.
 */
using UnityEngine;
using System;


public class TeenDragonScript : MonoBehaviour
{

    public Animator FlyAnim;
    public int FinalCrack;
    public static int FinalStatic;

    public GameObject Smoke, Explosion ,Final;
    GameObject AudioObject;

    int RndTalk;
    public AudioClip[] TeenVoice;
    public static Animator TeenTalk;
    public static AudioSource Voice;

    // Start is called before the first frame update
    void Start()
    {
        GameManager.IsTeenDragon = true;
        GameManager.IsBabyDragon = false;
        GameManager.IsEgg = false;
        
        

        // The first smoke check comes after 1 to 2 seconds; SmokeCreate then keeps rescheduling
        // itself.
        Invoke("SmokeCreate", UnityEngine.Random.Range(1f, 2f));

        FinalStatic = FinalCrack;

        AudioObject = GameObject.Find("AudioObject");

        Voice = AudioObject.GetComponent<AudioSource>();

        TeenTalk = FlyAnim;


        // The integer overload of Range excludes the maximum, so the first line comes after a
        // whole 5 to 14 seconds.
        Invoke("VoiceHebe", UnityEngine.Random.Range(5, 15));
    }

    // Update is called once per frame
    void Update()
    {
        
        // While the dragon stays below -2.3, TrainTime is set back to zero on every frame.
        if(transform.position.y < -2.3f)
        {
            GameManager.TrainTime = 0;
        }
        
        
        // This runs once, because TeenTime is zeroed and this object is destroyed in the same
        // frame.
        if(GameManager.TeenTime >= FinalCrack)
        {
            GameManager.TeenTime = 0;

            // The saved values are cleared too, so a reload also starts from zero.
            PlayerPrefs.SetFloat("TeenTimeSay", 0f);
            
            PlayerPrefs.SetInt("GameOperator", 0);

            GameManager.IsEgg = true;
            GameManager.IsBabyDragon = false;
            GameManager.IsTeenDragon = false;

            Instantiate(Explosion, transform.position,Quaternion.identity);

            Destroy(GameObject.Find("GameManager"));
            Destroy(GameObject.Find("cave"));
            Destroy(GameObject.Find("Sky"));
            Destroy(GameObject.Find("Canvas"));
            Destroy(GameObject.Find("Frame"));
            Destroy(GameObject.Find("barrier"));
            Destroy(GameObject.Find("AudioObject"));
            Destroy(GameObject.Find("Microphone"));

            Destroy(GameObject.Find("Logs(Clone)"));
            Destroy(GameObject.Find("meat(Clone)"));
            Destroy(GameObject.Find("Match(Clone)"));
            Destroy(GameObject.Find("Brush(Clone)"));
            Destroy(GameObject.Find("FlareMobile(Clone)"));
            Destroy(GameObject.Find("Bug3(Clone)"));
            Destroy(GameObject.Find("Bug2(Clone)"));
            Destroy(GameObject.Find("Bug1(Clone)"));
            Destroy(GameObject.Find("BatFly(Clone)"));
            Destroy(GameObject.Find("Web(Clone)"));

            GameObject.Find("pnlVoice").SetActive(false);

            // Final appears where the dragon stood, before the dragon destroys itself.
            Instantiate(Final, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    private void OnMouseDown()
    {
        // A tap at or below y 0 pushes the dragon up with a force of 50 and counts one training
        // tap.
        if(transform.position.y <= 0)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector3(0,50));
            FlyAnim.SetTrigger("FlyClick");
            GetComponent<AudioSource>().Play();
            GameManager.TrainTime++;
        }

        
        
        // Fire only comes out when -1.2 < y < -1; for example, a tap at y = -1.1 both hops and
        // flames.
        if (transform.position.y > -1.2f)
        {
            if(transform.position.y < -1f)
              FlameThrow();
        }
        
    }

    void SmokeCreate()
    {
        // Smoke spawns at the prefab's own position, not the dragon's, and only while the dragon
        // is low; the next check is scheduled either way.
        if(transform.position.y < -2.3f)
           Instantiate(Smoke, Smoke.transform.position, Smoke.transform.rotation);
        
        
        

        Invoke("SmokeCreate", UnityEngine.Random.Range(40f, 90f));
    }

    void FlameThrow()
    {
        GameObject.Find("FlamethrowerFire").GetComponent<ParticleSystem>().Play();
        GameObject.Find("FlamethrowerFire").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Skips the line if a voice, a recording or the microphone's playback is active. The next call
    /// is scheduled either way.
    /// </summary>
    void VoiceHebe()
    {
        if (Voice.isPlaying == false)
        {
            if (Microphone.IsRecording("Hebe") == false)
            {
                if (MicrophoneScript.aud.isPlaying == false)
                {
                    // Passing Length as the exclusive maximum lets any index of TeenVoice be
                    // picked.
                    Voice.clip = TeenVoice[UnityEngine.Random.Range(0, TeenVoice.Length)];
                    FlyAnim.SetTrigger("Talk");
                    Voice.Play();

                }

            }
        }
        // The next attempt comes after a whole 5 to 19 seconds.
        Invoke("VoiceHebe", UnityEngine.Random.Range(5, 20));
    }


}
