/*
 * Drives a single run. It tracks health with regeneration, derives the score from how far the
 * player has fallen and the money from score gains, and ends the run when health reaches 0.
 * Collisions with objects tagged "Obstacle" drain health and play sounds and blood effects.
 * MoneyBoost, Boost and IsInvul set temporary flags that coroutines clear after the given time.
 * Move reads boost and invul, and Objects reads them to make obstacles passable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public int score;
    public int money;

    public GameObject BloodSpawn;

    private Text Score;
    private Text Money;

    private Image BarHealth;

    public float _health = 100f;

    public bool Blood;
    private int bloodCount;
    private bool isDead;
    CameraMove Camera;
    Move playerMove;
    Menu MenuGame;

    public int moneyFactor = 1;

    public float regen = 0.1f;

    public float damage = 0.5f;

    public bool boost;
    float timer;

    public bool invul;

    /// <summary>
    /// The HUD references come from the Game object in Awake, so that object must already exist
    /// when this player is instantiated.
    /// </summary>
    private void Awake()
    {
        Score = FindObjectOfType<Game>().Score;
        Money = FindObjectOfType<Game>().Money;
        BarHealth = FindObjectOfType<Game>().BarHealth;
    }
    void Start()
    {
        Camera = FindObjectOfType<CameraMove>();
        playerMove = GetComponent<Move>();
        MenuGame = FindObjectOfType<Menu>();

        // Gives an initial push along the player's down direction.
        GetComponent<Rigidbody2D>().AddForce(-transform.up*10, ForceMode2D.Impulse);

    }
    void Update()
    {
        if (!isDead)
        {
            if (_health <= 0)
            {
                Dead();
            }

            // The bar maps 100 health to full.
            BarHealth.fillAmount = _health / 100;
            if (_health < 100)
            {
                _health += Time.deltaTime * regen;
            }

            int lastscore = score;
            // The score grows as the player falls, for example y = -10.3 gives (int)11.0 = 11.
            score = (int)(0.7 - transform.position.y);
            if (score == lastscore)
            {
                timer += Time.deltaTime;
            }
            else
            {
                timer = 0;
            }

            // After more than 7 seconds without a score change, health drains at 10 per second.
            if (timer > 7)
            {
                _health -= Time.deltaTime * 10;
            }

            // Each new score point pays 2 times the money factor, so a gain of 3 under a x2 boost
            // adds 12.
            money += (score - lastscore) * moneyFactor * 2;

            Score.text = Convert.ToString(score);
            Money.text = Convert.ToString(money);

            
                
        }
    }

    /// <summary>
    /// Freezes the camera and movement, then adds this run's money, parsed from the HUD label, to
    /// the saved balance. A new best score is stored and sent to the leaderboard before the
    /// game-over labels are filled.
    /// </summary>
    public void Dead()
    {
        isDead = true;
        Camera.enabled = false;
        playerMove.move = false;

        PlayerPrefs.SetInt("Money", Convert.ToInt32(Money.text) + PlayerPrefs.GetInt("Money"));

        if (PlayerPrefs.GetInt("BestScore") < Convert.ToInt32(Score.text))
        {
            PlayerPrefs.SetInt("BestScore", Convert.ToInt32(Score.text));
            GPS.main.addScoreLeaderboard(Convert.ToInt32(Score.text));
        }

        MenuGame.DeadGame();
        MenuGame.Score.text = "Score: "+Score.text;
        MenuGame.Money.text = "Money + "+ Money.text+"$";
        MenuGame.Best.text = "Best: "+ Convert.ToString(PlayerPrefs.GetInt("BestScore"));
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle")
        {
            // The obstacle's damage is a rate per second applied each physics contact frame.
            _health -= Time.deltaTime * coll.gameObject.GetComponent<Obstacle>().damage;

        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle")
        { if (Blood)
            {
                SoundManager.main.getCry();

                checkCollision(coll);

                // At most three blood spawners are created per collision; the counter is reset
                // afterwards.
                foreach (ContactPoint2D hit in coll.contacts)
                {
                    if (bloodCount <= 2)
                    {
                        Vector2 point = hit.point;
                        GameObject spawner = Instantiate(BloodSpawn, new Vector3(point.x, point.y, 0), Quaternion.identity);
                        spawner.transform.parent = this.transform;
                        bloodCount += 1;
                    }
                }
                bloodCount = 0;
            }
        }
    }

    public void checkCollision(Collision2D coll)
    {
        // Chooses the hit sound by the obstacle's object name, which is why spawned clones have
        // "(Clone)" removed from their names.
        switch (coll.transform.name)
        {
            case "Obstacle 2":
                SoundManager.main.getCrunch();
                break;
            case "obstacle3":
                SoundManager.main.getSpittle();
                break;
            case "Saw":
                SoundManager.main.getSaw();
                break;
            case "obstacle4":
                SoundManager.main.getSpittle();
                break;

        }
    }

    public void AddHealth(int health)
    {
        _health += health;
    }

    /// <summary>
    /// Ignored while a money boost is running. Otherwise it sets the factor, shows the x2 or x4
    /// indicator, and the timer later resets the factor to 1 and hides every indicator.
    /// </summary>
    public void MoneyBoost(int factor, float time)
    {
        if (moneyboost)
        {
            return;
        }
        moneyboost = true;
        moneyFactor = factor;
        StartCoroutine("MoneyBoostTimer", time);
        if (factor == 2)
        {
            MenuGame.FactorsMoney[0].SetActive(true);
        }
        if (factor == 4)
        {
            MenuGame.FactorsMoney[1].SetActive(true);
        }
    }

    bool moneyboost;

    private IEnumerator MoneyBoostTimer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        moneyboost = false;
        moneyFactor = 1;
        for (int i = 0; i < MenuGame.FactorsMoney.Length; i++)
        {
            MenuGame.FactorsMoney[i].SetActive(false);
        }
    }

    /// <summary>
    /// Ignored while a speed boost is running. The factor goes to Move.boost, which pushes the body
    /// downward, and the matching indicator is shown until the timer ends.
    /// </summary>
    public void Boost(int factor, float time)
    {
        if (boost)
        {
            return;
        }
        boost = true;
        StartCoroutine("BoostTimer", time);
        playerMove.boost = factor;
        if (factor == 2)
        {
            MenuGame.Boost2xObj.SetActive(true);
        }
        else
        {
            MenuGame.Boost4xObj.SetActive(true);
        }

    }

    private IEnumerator BoostTimer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        boost = false;
        MenuGame.Boost2xObj.SetActive(false);
        MenuGame.Boost4xObj.SetActive(false);
    }

    /// <summary>
    /// Each call starts its own timer, and the first timer to finish sets invul back to false.
    /// </summary>
    public void IsInvul(float time)
    {
        invul = true;
        StartCoroutine("IsInvulTimer", time);
    }

    private IEnumerator IsInvulTimer(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        invul = false;
    }
}
