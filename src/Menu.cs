/*
 * Runs the game's UI screens: the start screen, info panel, game-over screen, shop sub-pages and
 * the in-game upgrades panel. The coin balance lives in PlayerPrefs under "Money". Consumable
 * counts and upgraded effect values live on the SaveOrLoad component (sol). Player.Dead calls
 * DeadGame and fills the result labels. SkillTap spends a stored consumable by calling Player's
 * AddHealth, MoneyBoost, IsInvul or Boost with the durations kept on sol. Start needs a Player in
 * the scene, because it reads the Player's Boost2x and Boost4x children.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject GameOver;
    public GameObject Game;
    public GameObject ShopAll;
    public GameObject StartGame;

    public Text Score;
    public Text Best;
    public Text Money;

    public GameObject UpGradesButton;
    public GameObject UpGrades;
    public Text[] Skills;

    private SaveOrLoad sol;
    private Player pl;
    public GameObject[] FactorsMoney;

    public GameObject Boost2xObj;
    public GameObject Boost4xObj;

    public GameObject[] Shop;
    public Text MoneyShop;
    public Text[] ItemShop;

    public Sprite[] UpgradeBar;
    public Image[] UpgradeBarObj;

    public GameObject soundManager;
    public GameObject googleplay;

    public GameObject info;
    /// <summary>
    /// Set when the shop is opened from the start screen, so that ShopBack returns there instead of
    /// to the game-over screen.
    /// </summary>
    bool isstart;
    /// <summary>
    /// Swaps visibility: whichever of the info panel and the start screen is shown gets hidden, and
    /// the other is shown.
    /// </summary>
    public void clickInfo()
    {
        if (info.activeSelf)
        {
            info.SetActive(false);
            StartGame.SetActive(true);
        }
        else
        {
            info.SetActive(true);
            StartGame.SetActive(false);
        }
        
    }
    /// <summary>
    /// Instantiates the SoundManager and GPS prefabs only when the scene has no object of that
    /// type, so this check never adds a second copy.
    /// </summary>
    void Awake()
    {
        if(!FindObjectOfType<SoundManager>())
        {
            Instantiate(soundManager,Vector2.zero,Quaternion.identity);
        }
        if (!FindObjectOfType<GPS>())
        {
            Instantiate(googleplay, Vector2.zero, Quaternion.identity);
        }
    }
    /// <summary>
    /// Finds the Player and the SaveOrLoad on this object. The two boost indicators are then looked
    /// up as children of the player by name, replacing any values set in the inspector;
    /// Player.Boost and BoostTimer switch them on and off.
    /// </summary>
    void Start()
    {
        pl = FindObjectOfType<Player>();
        sol = GetComponent<SaveOrLoad>();

        Boost2xObj = pl.transform.Find("Boost2x").gameObject;
        Boost4xObj = pl.transform.Find("Boost4x").gameObject;
    }

    void Update()
    {
        // Refreshes the shop's balance label every frame, because ItemsBuy, Upgrade and PlayerShop
        // write the balance straight to PlayerPrefs.
        MoneyShop.text = Convert.ToString(PlayerPrefs.GetInt("Money"));
    }

    /// <summary>
    /// Called from Player.Dead: hides the in-game HUD and the upgrades panel, shows the game-over
    /// screen and requests an ad.
    /// </summary>
    public void DeadGame()
    {
        Game.SetActive(false);
        GameOver.SetActive(true);
        UpGrades.SetActive(false);
        UpGradesButton.SetActive(false);
        ADS.main.getADS();
    }

    public void Restart()
    {
        // Reloading the scene resets all scene objects; only what is stored in PlayerPrefs or
        // through SaveOrLoad carries over.
        SceneManager.LoadScene("Scene");
        SoundManager.main.Tap();
    }

    public void ShopTap()
    {
        ShopAll.SetActive(true);
        GameOver.SetActive(false);
        SoundManager.main.Tap();
    }
    public void shopTapStart()
    {
        ShopAll.SetActive(true);
        StartGame.SetActive(false);
        SoundManager.main.Tap();
        isstart = true;
    }
    public void ShopBack()
    {
        if(isstart)
        {
            ShopAll.SetActive(false);
            StartGame.SetActive(true);
            isstart = false;
        }
        else
        {
            ShopAll.SetActive(false);
            GameOver.SetActive(true);
        }
        SoundManager.main.Tap();
    }

    /// <summary>
    /// Flips the "up" flag on both animators to slide the panel and button together. It also pauses
    /// the game while the panel is open (timeScale 0) and resumes it on the next toggle (timeScale
    /// 1).
    /// </summary>
    public void UpGradesTap()
    {
        SoundManager.main.Tap();
        UpGradesButton.GetComponent<Animator>().SetBool("up", !UpGradesButton.GetComponent<Animator>().GetBool("up"));
        UpGrades.GetComponent<Animator>().SetBool("up", !UpGrades.GetComponent<Animator>().GetBool("up"));

        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else Time.timeScale = 0;
    }

    /// <summary>
    /// Index i selects a consumable: 0 health, 1 money x2, 2 money x4, 3 invulnerability, 4 speed
    /// x2, 5 speed x4. The count is read from the label text, and a count of 0 does nothing. For
    /// example, a label of "2" becomes "1", the matching sol counter drops by one, and the effect
    /// runs with the amount or duration stored on sol.
    /// </summary>
    public void SkillTap(int i)
    {
        SoundManager.main.Tap();
        if (Convert.ToInt32(Skills[i].text) - 1 >= 0)
        {
            Skills[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) - 1);

            if (i == 0) { sol.PlusHealth--; pl.AddHealth(sol.AddHealth); }

            if (i == 1) { sol.money2x--; pl.MoneyBoost(2, sol.TimeBoostMoney2x); }

            if (i == 2) { sol.money4x--; pl.MoneyBoost(4, sol.TimeBoostMoney4x); }

            if (i == 3) { sol.invul--; pl.IsInvul(sol.InvulTimer); }

            if (i == 4) { sol.boost2x--; pl.Boost(2, sol.TimeBoost2x); }

            if (i == 5) { sol.boost4x--; pl.Boost(4, sol.TimeBoost4x); }

            // Toggles the panel closed again, which also restores the time scale, before the
            // counts are saved.
            UpGradesTap();

            sol.Save();
        }
        
    }

    public void ClickShopButtons(int i)
    {
        SoundManager.main.Tap();
        Shop[i].SetActive(true);
    }

    public void ClickShopBack(int i)
    {
        SoundManager.main.Tap();
        Shop[i].SetActive(false);
    }

    /// <summary>
    /// Prices by index: 0 health 300, 1 money x2 100, 2 money x4 200, 3 invulnerability 350, 4
    /// speed x2 250, 5 speed x4 350. If the balance is below the price, nothing is bought, but Save
    /// and Load still run.
    /// </summary>
    public void ItemsBuy(int i)
    {
        SoundManager.main.Tap();
        if (i == 0)
        {
            if (PlayerPrefs.GetInt("Money") >= 300)
            {
                sol.PlusHealth++;
                // The new shop label is the current Skills label value plus one.
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 300);
            }
        }
        if (i == 1)
        {
            if (PlayerPrefs.GetInt("Money") >= 100)
            {
                sol.money2x++;
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 100);
            }
        }
        if (i == 2)
        {
            if (PlayerPrefs.GetInt("Money") >= 200)
            {
                sol.money4x++;
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 200);
            }
        }
        if (i == 3)
        {
            if (PlayerPrefs.GetInt("Money") >= 350)
            {
                sol.invul++;
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 350);
            }
        }
        if (i == 4)
        {
            if (PlayerPrefs.GetInt("Money") >= 250)
            {
                sol.boost2x++;
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 250);
            }
        }
        if (i == 5)
        {
            if (PlayerPrefs.GetInt("Money") >= 350)
            {
                sol.boost4x++;
                ItemShop[i].text = Convert.ToString(Convert.ToInt32(Skills[i].text) + 1);
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 350);
            }
        }
        // Save stores the updated counters, and Load then reads the stored values back.
        sol.Save();
        sol.Load();
    }

    /// <summary>
    /// Permanent upgrades with the same index meaning as SkillTap. Costs are 500, 300, 400, 600,
    /// 500 and 700. Each successful buy also sets that row's bar sprite from UpgradeBar.
    /// </summary>
    public void Upgrade(int i)
    {
        SoundManager.main.Tap();
        if(i == 0)
        {
            // Health bonus grows by 20 and stops at 100. The bar index is AddHealth/20 - 1, so
            // going from 40 to 60 gives t = 3 and sprite 2, and at 100 it gives sprite 4.
            if(PlayerPrefs.GetInt("Money") >= 500 && sol.AddHealth!=100)
            {
                sol.AddHealth += 20;
                int t = sol.AddHealth / 20;
                UpgradeBarObj[i].sprite = UpgradeBar[t-1];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 500);
            }
        }
        if (i == 1)
        {
            // Durations grow by 2 until they reach 13. The bar index is (value - 5)/2, so a value
            // of 7 after the increment gives sprite 1, and 13 gives sprite 4.
            if (PlayerPrefs.GetInt("Money") >= 300&&sol.TimeBoostMoney2x != 13)
            {
                sol.TimeBoostMoney2x += 2;
                int t = (int)(sol.TimeBoostMoney2x -5) / 2;
                UpgradeBarObj[i].sprite = UpgradeBar[t];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 300);
            }
        }
        if (i == 2)
        {
            if (PlayerPrefs.GetInt("Money") >= 400 && sol.TimeBoostMoney4x != 13)
            {
                sol.TimeBoostMoney4x += 2;
                int t = (int)(sol.TimeBoostMoney4x - 5) / 2;
                UpgradeBarObj[i].sprite = UpgradeBar[t];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 400);
            }
        }
        if (i == 3)
        {
            if (PlayerPrefs.GetInt("Money") >= 600 && sol.InvulTimer != 13)
            {
                sol.InvulTimer += 2;
                int t = (int)(sol.InvulTimer - 5) / 2;
                UpgradeBarObj[i].sprite = UpgradeBar[t];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 600);
            }
        }
        if (i == 4)
        {
            if (PlayerPrefs.GetInt("Money") >= 500 && sol.TimeBoost2x != 13)
            {
                sol.TimeBoost2x += 2;
                int t = (int)(sol.TimeBoost2x - 5) / 2;
                UpgradeBarObj[i].sprite = UpgradeBar[t];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 500);
            }
        }
        if (i == 5)
        {
            if (PlayerPrefs.GetInt("Money") >= 700 && sol.TimeBoost4x != 13)
            {
                sol.TimeBoost4x += 2;
                int t = (int)(sol.TimeBoost4x - 5) / 2;
                UpgradeBarObj[i].sprite = UpgradeBar[t];
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 700);
            }
        }
        sol.Save();
    }
}
