/*
 * Keeps one persistent set of audio sources for background music, button clicks, the play area,
 * the horn and the win sound, and each method only plays or stops one of them.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    public AudioSource BackGroundSound;
    public AudioSource BTSound;
    public AudioSource Playarea;
    public AudioSource Horn;
    public AudioSource WinSound;
    private static BGSound instance = null;
    /// <summary>
    /// Null until an Awake has run.
    /// </summary>
    public static BGSound Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // A later copy, such as one from reloading a scene, destroys its own GameObject and
        // returns, so the first instance keeps playing across scene loads.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {

    }

    public void bgPlay()
    {
        BackGroundSound.Play();
    }

    public void bgStop()
    {
        BackGroundSound.Stop();
    }

    public void playAreaPlay()
    {
        Playarea.Play();
    }

    public void playAreaStop()
    {
        Playarea.Stop();
    }

    public void BTEffect()
    {
        BTSound.Play();
    }

    public void HornPlay()
    {
        Horn.Play();
    }

    public void HornStop()
    {
        Horn.Stop();
    }

    public void GamewinPlay()
    {
        WinSound.Play();
    }

    public void StopWin()
    {
        WinSound.Stop();
    }

}
