/*
 * Runs the game screen. Awake registers the singleton, counts the play toward the rating prompt,
 * shows the lesson on first launch and freezes time until TapStart. It also applies the saved mute
 * setting. The other methods answer UI buttons for pause, sound, rating and the leaderboard.
 */
using UnityEngine.UI;
using UnityEngine;

public class Game : MonoBehaviour {
    

    public static Game main { get; private set; }
    
    public Text Score;
    public Text Money;
    public  Image BarHealth;
    public GameObject Lessen;
    public GameObject StartBtn;
    public GameObject Pause;
    /// <summary>
    /// count is static, so it survives scene reloads and counts every Awake across the session.
    /// </summary>
    public static int count = 0;
    
    public GameObject AssessmentObj;
    
    public Text soundText;
    private void Awake()
    {
        main = this;
        Assessment();
        
        if (PlayerPrefs.GetInt("FirstStart")==0)
        {
            PlayerPrefs.SetInt("FirstStart", 1);
            Lessen.SetActive(true);
        }
        // With a time scale of 0, physics and scaled timers stop until TapStart sets it back to 1.
        Time.timeScale = 0;
       
        // A "sound" value of 1 means muted. SoundManager.main must already be set here.
        if (PlayerPrefs.GetInt("sound")==1)
        {
            SoundManager.main.off (soundText);
        }
    }

    public void TapStart()
    {
        SoundManager.main.Tap();
        Lessen.SetActive(false);
        Time.timeScale = 1;
        StartBtn.SetActive(false);

    }
    
    public void setPause()
    {
        SoundManager.main.Tap();

        // Any time scale other than exactly 1 is treated as paused and resumes to 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            Pause.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            Pause.SetActive(false);
        }
    }

    public void setMusic(Text text)
    {
        SoundManager.main.setMusic (text);
    }



    public void Assessment()
    {
        count++;
        // The prompt appears on every fifth Awake, such as the 5th or 10th, until Never or Yes
        // stores the "Assessment" flag.
        if (PlayerPrefs.GetInt("Assessment") == 0&&count % 5==0)
        {
            AssessmentObj.SetActive(true);
        }
      
    }

    public void Never()
    {
        PlayerPrefs.SetInt("Assessment", 1);
        AssessmentObj.SetActive(false);
    }
    public void NotYet()
    {
        AssessmentObj.SetActive(false);
    }

    public void Yes()
    {
        PlayerPrefs.SetInt("Assessment", 1);
        AssessmentObj.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
      
    }


    public void showLeaderBoard()
    {
        GPS.main.showLeaderboard();
    }
}
