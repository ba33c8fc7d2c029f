using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveOrLoadTests
{
    [Fact]
    public void SaveThenLoadGivesBackTheStockAndLevels()
    {
        PlayerPrefs.DeleteAll();
        var menuObject = new GameObject("Menu");
        var menu = menuObject.AddComponent<Menu>();
        menu.Skills = Enumerable.Range(0, 6).Select(i => new GameObject("Skill").AddComponent<Text>()).ToArray();
        menu.ItemShop = Enumerable.Range(0, 6).Select(i => new GameObject("Item").AddComponent<Text>()).ToArray();
        menu.UpgradeBarObj = Enumerable.Range(0, 6).Select(i => new GameObject("Level").AddComponent<Image>()).ToArray();
        menu.UpgradeBar = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        menu.soundManager = new GameObject("SoundManager");
        menu.googleplay = new GameObject("GooglePlay");
        var sol = menuObject.AddComponent<SaveOrLoad>();
        SceneManager.builders["Menu"] = () => new[] { menuObject };
        SceneManager.LoadScene("Menu");

        sol.money2x = 3;
        sol.AddHealth = 60;
        sol.TimeBoost2x = 9;
        sol.Save();
        sol.money2x = 0;
        sol.AddHealth = 20;
        sol.Load();

        Assert.Equal(3, sol.money2x);
        Assert.Equal(60, sol.AddHealth);
        Assert.Equal("3", menu.Skills[1].text);
        Assert.Equal("3", menu.ItemShop[1].text);
        Assert.Same(menu.UpgradeBar[2], menu.UpgradeBarObj[0].sprite);
        Assert.Same(menu.UpgradeBar[2], menu.UpgradeBarObj[4].sprite);
    }
}
