/*
 * Plays each job end to end on a fresh scene with cleared saved data, seeded random and captured
 * output, as the Play base sets up. The tests drive the game through Game.main, the Menu and the
 * player, and advance simulated time with Engine.Run, Frame, Restart and Die. They then check
 * positions, UI texts, PlayerPrefs and the printed audio, ad and leaderboard lines.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md.
public class Jobs : Play
{
    [Fact]
    public void StartAGame()
    {
        Assert.True(Game.main.Lessen.activeSelf);
        var y = player.transform.position.y;
        // Before TapStart, a second of running leaves the player where it was, so play waits for
        // the tap.
        Engine.Run(1);
        Assert.Equal(y, player.transform.position.y);
        Game.main.TapStart();
        Engine.Run(1);
        // After the tap the player must drop more than 5 units within one second.
        Assert.True(player.transform.position.y < y - 5);
        Assert.False(Game.main.StartBtn.activeSelf);
        // A restart reloads the scene, yet the sound manager and GPS must keep one copy each, and
        // Lessen shows only on the first load.
        Restart();
        Assert.Single(Engine.scene, g => g.GetComponent<SoundManager>() != null);
        Assert.Single(Engine.scene, g => g.GetComponent<GPS>() != null);
        Assert.False(Game.main.Lessen.activeSelf);
    }

    [Fact]
    public void SteerAndFollow()
    {
        Game.main.TapStart();
        Engine.Run(1);
        var camera = Object.FindObjectOfType<CameraMove>();
        // MoveTap(1) is held for 0.3 s until MoveUp(0), which must carry the player past x 0.3.
        camera.MoveTap(1);
        Engine.Run(0.3f);
        camera.MoveUp(0);
        Assert.True(player.transform.position.x > 0.3f);
        Engine.Run(1);
        // The camera follows the fall, keeping the player within 5 units of its height, the
        // default orthographicSize.
        Assert.InRange(player.transform.position.y - camera.transform.position.y, -5, 5);
        Assert.True(camera.transform.position.y < -15);
    }

    [Fact]
    public void ScoreMoneyHealth()
    {
        player._health = 50;
        Game.main.TapStart();
        Engine.Run(1);
        // Score is the whole units fallen from 0.7: at y -20.4, (int)(0.7 + 20.4) gives 21, shown
        // as "21".
        Assert.Equal(((int)(0.7 - player.transform.position.y)).ToString(), Game.main.Score.text);
        Assert.Equal(player.money.ToString(), Game.main.Money.text);
        Assert.True(player.money > 10);
        // The range leaves out 0.5 itself, so the bar must sit slightly above what 50 of 100
        // health shows.
        Assert.InRange(Game.main.BarHealth.fillAmount, 0.5005f, 0.502f);
    }

    [Fact]
    public void EndlessShaft()
    {
        Game.main.TapStart();
        player.invul = true;
        Engine.Run(3);
        var first = Objects.main.Obstacle[0];
        var saw = Object.FindObjectOfType<Saw>();
        var angle = saw.transform.rotation.eulerAngles.z;
        Frame();
        Assert.NotEqual(angle, saw.transform.rotation.eulerAngles.z);
        Engine.Run(10);
        // After ten more seconds the first obstacle is destroyed, so it reads false, and it has
        // left the list while newer ones keep coming.
        Assert.False(first);
        Assert.DoesNotContain(first, Objects.main.Obstacle);
        Assert.True(Objects.main.Obstacle.Count > 0);
        Assert.True(Engine.scene.Count(g => g.name == "BackGround") > 5);
    }

    [Fact]
    public void Hits()
    {
        Game.main.TapStart();
        // The obstacle sits 3 units below a player falling at 20 units per second, so they meet
        // within the run.
        FirstObstacle().transform.position = player.transform.position + new Vector3(0, -3, 0);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -20);
        Engine.Run(1);
        Assert.True(player._health < 100);
        var said = output.ToString();
        // A hit must play the cry and one obstacle sound, spawn blood and leave a Collision object
        // without a parent.
        Assert.Matches("audio: cry", said);
        Assert.Matches("audio: (saw|spittle|crunch)", said);
        Assert.Contains(Engine.scene, g => g.name == "Blood(Clone)");
        Assert.Contains(Engine.scene, g => g.GetComponent<Collision>() != null && g.transform.parent == null);
    }

    [Fact]
    public void DeathAndGameOver()
    {
        Game.main.TapStart();
        Engine.Run(2);
        Die();
        Assert.True(menu.GameOver.activeSelf);
        Assert.False(menu.Game.activeSelf);
        // This is the first game, so the saved best equals this score; the ad is due because Play
        // sets ADS.countGame to 2.
        Assert.Equal(player.money, PlayerPrefs.GetInt("Money"));
        Assert.Equal(player.score, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("Score: " + player.score, menu.Score.text);
        Assert.Equal("Best: " + player.score, menu.Best.text);
        Assert.Equal("Money + " + player.money + "$", menu.Money.text);
        Assert.Contains("ad shown", output.ToString());
    }

    [Fact]
    public void Restarting()
    {
        PlayerPrefs.SetInt("invul", 2);
        Game.main.TapStart();
        Engine.Run(2);
        Die();
        var money = PlayerPrefs.GetInt("Money");
        var dead = player;
        Restart();
        // The restart destroys the dead player, stops time at the start screen, keeps the money
        // and shows the stock of 2.
        Assert.False(dead);
        Assert.True(menu.StartGame.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(money, PlayerPrefs.GetInt("Money"));
        Assert.Equal("2", menu.Skills[3].text);
    }

    [Fact]
    public void RatingPrompt()
    {
        // Play loads once and each of four restarts loads again, so the prompt must first appear
        // on the fifth load.
        for (int load = 1; load < 5; load++)
        {
            Assert.False(Game.main.AssessmentObj.activeSelf);
            Restart();
        }
        Assert.True(Game.main.AssessmentObj.activeSelf);
        // Yes hides the prompt, opens the store page and keeps the prompt away for the next five
        // loads.
        Game.main.Yes();
        Assert.False(Game.main.AssessmentObj.activeSelf);
        Assert.Contains("open https://play.google.com/", output.ToString());
        for (int load = 0; load < 5; load++) Restart();
        Assert.False(Game.main.AssessmentObj.activeSelf);
    }

    [Fact]
    public void SkillsInPlay()
    {
        foreach (var skill in new[] { "PlusHealth", "money2x", "invul", "boost2x" }) PlayerPrefs.SetInt(skill, 1);
        PlayerPrefs.SetFloat("TimeBoost2x", 7);
        Restart();
        Game.main.TapStart();
        Engine.Run(1);
        player._health = 50;
        var (score, money) = (player.score, player.money);
        foreach (var skill in new[] { 0, 1, 3, 4 }) UseSkill(skill);
        menu.Boost2xObj.transform.rotation = Quaternion.Euler(0, 0, 30);
        Engine.Run(0.1f);
        // Time runs again after the skills, health goes from 50 to about 70, and each point now
        // gives four money: 3 points give 12.
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(player._health, 70, 71);
        Assert.Equal(2, player.moneyFactor);
        Assert.Equal(2 * 2 * (player.score - score), player.money - money);
        Assert.True(menu.FactorsMoney[0].activeSelf);
        Assert.Equal("invulnerable head", player.GetComponent<Move>().Head.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(menu.Boost2xObj.activeSelf);
        Assert.Equal(0, menu.Boost2xObj.transform.rotation.eulerAngles.z);
        Assert.All(menu.Skills, label => Assert.Equal("0", label.text));
        Assert.Equal(0, PlayerPrefs.GetInt("boost2x"));
        // At 5.6 s the money factor and invulnerability have ended but the 7 s boost runs; at 7.1
        // s it has ended too.
        Engine.Run(5.5f);
        Assert.Equal(1, player.moneyFactor);
        Assert.False(player.invul);
        Assert.True(player.boost);
        Engine.Run(1.5f);
        Assert.False(player.boost);
        Assert.False(menu.Boost2xObj.activeSelf);
    }

    [Fact]
    public void ItemShop()
    {
        PlayerPrefs.SetInt("Money", 1000);
        menu.shopTapStart();
        menu.ClickShopButtons(0);
        Assert.True(menu.Shop[0].activeSelf);
        // Item 3 costs 350 of the 1000; it shows in the shop and on skill label 3 and is saved as
        // the invul stock.
        menu.ItemsBuy(3);
        Frame();
        Assert.Equal("650", menu.MoneyShop.text);
        Assert.Equal("1", menu.ItemShop[3].text);
        Assert.Equal("1", menu.Skills[3].text);
        Assert.Equal(1, PlayerPrefs.GetInt("invul"));
        menu.ClickShopBack(0);
        menu.ShopBack();
        Assert.False(menu.ShopAll.activeSelf);
        Assert.True(menu.StartGame.activeSelf);
    }

    [Fact]
    public void Upgrades()
    {
        PlayerPrefs.SetInt("Money", 1000);
        // The two upgrades cost exactly 1000 together, raise AddHealth to 40 and TimeBoost2x to 7,
        // and move both bars to the second sprite.
        menu.Upgrade(0);
        menu.Upgrade(4);
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Equal(40, PlayerPrefs.GetInt("AddHealth"));
        Assert.Equal(7, PlayerPrefs.GetFloat("TimeBoost2x"));
        Assert.Same(menu.UpgradeBar[1], menu.UpgradeBarObj[0].sprite);
        Assert.Same(menu.UpgradeBar[1], menu.UpgradeBarObj[4].sprite);
    }

    [Fact]
    public void Skins()
    {
        PlayerPrefs.SetInt("Money", 1000);
        menu.shopTapStart();
        menu.ClickShopButtons(2);
        Frame();
        var skin = Named("Skin1").GetComponent<PlayerShop>();
        Assert.False(skin.toggle.isOn);
        // Skin1 costs the full 1000; once bought it offers use, and after use the next load spawns
        // its prefab.
        skin.clickBuy();
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.True(skin.use.activeSelf);
        Assert.False(skin.buy.activeSelf);
        skin.clickUse();
        Restart();
        Assert.Equal("Player1(Clone)", player.name);
    }

    [Fact]
    public void PauseAndSound()
    {
        Engine.Run(41);
        Assert.True(Regex.Matches(output.ToString(), "audio: music").Count > 1);
        Game.main.TapStart();
        Game.main.setPause();
        var y = player.transform.position.y;
        Engine.Run(1);
        Assert.True(Game.main.Pause.activeSelf);
        Assert.Equal(y, player.transform.position.y);
        Game.main.setPause();
        Engine.Run(0.5f);
        Assert.True(player.transform.position.y < y);
        // The setting survives the restart: the label reads sound on while sound is off, and Tap
        // prints nothing until a second setMusic.
        Game.main.setMusic(Game.main.soundText);
        Restart();
        Assert.Equal("sound on", Game.main.soundText.text);
        output.GetStringBuilder().Clear();
        SoundManager.main.Tap();
        Assert.Empty(output.ToString());
        Game.main.setMusic(Game.main.soundText);
        SoundManager.main.Tap();
        Assert.Equal("sound off", Game.main.soundText.text);
        Assert.Equal("audio: click", output.ToString().Trim());
    }

    [Fact]
    public void Leaderboard()
    {
        Game.main.TapStart();
        // At y -10000 the score is (int)(0.7 + 10000) = 10000, which death reports to the GPS
        // board.
        player.transform.position = new Vector3(0, -10000, 0);
        Frame();
        Die();
        Game.main.showLeaderBoard();
        Assert.Contains("leaderboard_best_score 10000", output.ToString());
    }

    [Fact]
    public void Info()
    {
        menu.clickInfo();
        Assert.True(menu.info.activeSelf);
        Assert.False(menu.StartGame.activeSelf);
        menu.clickInfo();
        Assert.False(menu.info.activeSelf);
        Assert.True(menu.StartGame.activeSelf);
    }
}
