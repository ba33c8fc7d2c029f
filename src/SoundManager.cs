/*
 * Keeps one sound player alive across scene loads. It plays random music tracks one after another
 * and plays one-shot effects for game events. The mute toggle is saved in the "sound" pref, where
 * 1 means muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {


    public static SoundManager main
    {
        get;
        private set;
    }
    public AudioClip[] music;
    public AudioClip click;
    public AudioClip hit;
    public AudioClip[] cry;
    public AudioClip saw;
    public AudioClip spittle;
    public AudioClip crunch;
    AudioSource audio;
    float timeMusic;


    void setMusic ()
    {
        timeMusic = 0;
        // The integer Random.Range excludes its upper bound, so any track can be picked, including
        // the one that just finished.
        int i = Random.Range(0, music.Length);
        audio.clip = music [i];
        audio.Play ();
    }

    public void getSaw()
    {
        Debug.Log("saw");
        audio.PlayOneShot(saw, 1f);
    }

    public void getSpittle()
    {
        Debug.Log("spittle");
        audio.PlayOneShot(spittle, 1f);
    }

    public void getCrunch()
    {
        Debug.Log("crunch");
        audio.PlayOneShot(crunch, 1f);
    
    }

    void Awake()
    {
        main = this;
        audio = GetComponent<AudioSource> ();
        setMusic ();
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        // Unscaled time keeps the track timer running while the game is paused with a time scale
        // of 0. That matches the audio, which keeps playing during the pause.
        timeMusic += Time.unscaledDeltaTime;
        // When the elapsed time reaches the clip length, a new random track starts and the timer
        // resets.
        if (audio.clip.length <= timeMusic) {
            setMusic ();
        }
    }

    public void Tap()
    {
        audio.PlayOneShot(click, 1f);
    }

    public void getCry()
    {
        int i = Random.Range(0, cry.Length);
        audio.PlayOneShot(cry[i], 1f);
    }

    
    public void off(Text text)
    {
        audio.mute = true;
        text.text = "sound on";
        PlayerPrefs.SetInt("sound", 1);
    }

    public void setMusic(Text text)
    {
        Tap();
        // The label names the action the next tap will take. It reads "sound off" while sound is
        // on.
        if (audio.mute)
        {
            audio.mute = false;
            text.text = "sound off";
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            audio.mute = true;
            text.text = "sound on";
            PlayerPrefs.SetInt("sound", 1);
        }
    }

}
