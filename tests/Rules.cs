/*
 * Checks the rules behind the jobs on paths the Jobs tests don't take: refused purchases, top
 * upgrade levels, empty or overlapping skills, obstacle passing, ad and rating timing, and health
 * drain.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, where a job's test doesn't take that path.
public class Rules : Play
{
    [Fact]
    public void PurchasesAreRefusedWhenMoneyIsShort()
    {
        // At 99 money every purchase tried is refused, so the money, item count, 5 s boost time
        // and skin flag stay unchanged.
        PlayerPrefs.SetInt("Money", 99);
        menu.ItemsBuy(1);
        menu.Upgrade(1);
        Named("Skin1").GetComponent<PlayerShop>().clickBuy();
        Assert.Equal(99, PlayerPrefs.GetInt("Money"));
        Assert.Equal("0", menu.ItemShop[1].text);
        Assert.Equal(5, saved.TimeBoostMoney2x);
        Assert.Equal(0, PlayerPrefs.GetInt("idPlayer1"));
    }

    [Fact]
    public void UpgradesStopAtTheTopLevel()
    {
        // AddHealth 100 and TimeBoost4x 13 are top levels, read on restart, so both upgrades are
        // refused.
        PlayerPrefs.SetInt("AddHealth", 100);
        PlayerPrefs.SetFloat("TimeBoost4x", 13);
        PlayerPrefs.SetInt("Money", 2000);
        Restart();
        menu.Upgrade(0);
        menu.Upgrade(5);
        Assert.Equal(2000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(13, saved.TimeBoost4x);
        Assert.Same(menu.UpgradeBar[4], menu.UpgradeBarObj[5].sprite);
    }

    [Fact]
    public void ASkillWithNoneInStockDoesNothing()
    {
        Game.main.TapStart();
        // A skill with no stock starts nothing and leaves time stopped.
        UseSkill(5);
        Assert.Equal("0", menu.Skills[5].text);
        Assert.False(player.boost);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ASecondMoneyBoostIsIgnoredWhileOneRuns()
    {
        PlayerPrefs.SetInt("money2x", 1);
        PlayerPrefs.SetInt("money4x", 1);
        Restart();
        Game.main.TapStart();
        // money4x is ignored while money2x runs, so the factor stays 2.
        foreach (var skill in new[] { 1, 2 }) UseSkill(skill);
        Assert.Equal(2, player.moneyFactor);
        Assert.False(menu.FactorsMoney[1].activeSelf);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void ObstaclesLetTheBodyPassOnlyWhileInvulnerabilityOrABoostLasts(int skill)
    {
        PlayerPrefs.SetInt(skill == 3 ? "invul" : "boost2x", 1);
        Restart();
        Game.main.TapStart();
        // The obstacle stays solid until the skill makes it a trigger, and is solid again 5.5 s
        // later.
        var obstacle = FirstObstacle().GetComponent<PolygonCollider2D>();
        Assert.False(obstacle.isTrigger);
        UseSkill(skill);
        Frame();
        Assert.True(obstacle.isTrigger);
        Freeze(player);
        Engine.Run(5.5f);
        Assert.False(obstacle.isTrigger);
    }

    [Fact]
    public void AnAdIsShownEveryThirdGame()
    {
        var shown = new List<bool>();
        // With ADS.countGame at 2, the ad follows game 1, then every third game.
        for (int game = 0; game < 4; game++)
        {
            output.GetStringBuilder().Clear();
            Game.main.TapStart();
            Frame();
            Die();
            shown.Add(output.ToString().Contains("ad shown"));
            Restart();
        }
        Assert.Equal(new[] { true, false, false, true }, shown);
    }

    [Fact]
    public void TheRatingPromptComesBackAfterNotYetButNotAfterNever()
    {
        // Count 4 matches RatingPrompt's fifth load; after NotYet the prompt returns, after Never
        // it does not.
        Game.count = 4;
        Restart();
        Game.main.NotYet();
        Assert.False(Game.main.AssessmentObj.activeSelf);
        Game.count = 9;
        Restart();
        Assert.True(Game.main.AssessmentObj.activeSelf);
        Game.main.Never();
        Game.count = 14;
        Restart();
        Assert.False(Game.main.AssessmentObj.activeSelf);
    }

    [Fact]
    public void HealthDrainsWhenStuckForSevenSeconds()
    {
        Game.main.TapStart();
        Frame();
        Freeze(player);
        // A frozen player keeps full health through 6.5 s and has lost over 5 by 8 s.
        Engine.Run(6.5f);
        Assert.Equal(100, player._health);
        Engine.Run(1.5f);
        Assert.True(player._health < 95);
    }

    [Fact]
    public void ALimbThatCameOffNoLongerDrainsHealth()
    {
        Game.main.TapStart();
        var obstacle = FirstObstacle();
        Freeze(player);
        var limb = player.transform.Find("ArmL");
        // Without its hinge the limb comes off with a crunch and, resting on the obstacle, takes
        // no health.
        Object.Destroy(limb.GetComponent<HingeJoint2D>());
        Frame();
        Assert.Null(limb.parent);
        Assert.Contains("audio: crunch", output.ToString());
        limb.position = obstacle.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(100, player._health);
    }
}
