/*
 * Keeps six item counts and six upgrade values in PlayerPrefs, each under its field's name: Save
 * writes all twelve and Load reads them back. Awake loads them and fills the Menu on the same
 * object. Menu's Skills, ItemShop, UpgradeBarObj and UpgradeBar must therefore be set before Awake
 * runs, the first three with at least six entries each.
 */
using System;
using UnityEngine;

public class SaveOrLoad : MonoBehaviour
{
    public int PlusHealth;
    public int money2x;
    public int money4x;
    public int invul;
    public int boost2x;
    public int boost4x;

    /// <summary>
    /// The first six fields default to 0 when nothing is saved, while these start at 20 and 5,
    /// which Load maps to level 0.
    /// </summary>
    public int AddHealth = 20;
    public float TimeBoostMoney2x = 5;
    public float TimeBoostMoney4x = 5;
    public float InvulTimer = 5;
    public float TimeBoost2x = 5;
    public float TimeBoost4x = 5;

    Menu menu;

    void Awake()
    {
        menu = GetComponent<Menu>();
        Load();
    }

    public void Save()
    {
        PlayerPrefs.SetInt("PlusHealth", PlusHealth);
        PlayerPrefs.SetInt("money2x", money2x);
        PlayerPrefs.SetInt("money4x", money4x);
        PlayerPrefs.SetInt("invul", invul);
        PlayerPrefs.SetInt("boost2x", boost2x);
        PlayerPrefs.SetInt("boost4x", boost4x);

        PlayerPrefs.SetInt("AddHealth", AddHealth);
        PlayerPrefs.SetFloat("TimeBoostMoney2x", TimeBoostMoney2x);
        PlayerPrefs.SetFloat("TimeBoostMoney4x", TimeBoostMoney4x);
        PlayerPrefs.SetFloat("InvulTimer", InvulTimer);
        PlayerPrefs.SetFloat("TimeBoost2x", TimeBoost2x);
        PlayerPrefs.SetFloat("TimeBoost4x", TimeBoost4x);
    }

    public void Load()
    {
        PlusHealth = PlayerPrefs.GetInt("PlusHealth");
        money2x = PlayerPrefs.GetInt("money2x");
        money4x = PlayerPrefs.GetInt("money4x");
        invul = PlayerPrefs.GetInt("invul");
        boost2x = PlayerPrefs.GetInt("boost2x");
        boost4x = PlayerPrefs.GetInt("boost4x");

        AddHealth = PlayerPrefs.GetInt("AddHealth", 20);
        TimeBoostMoney2x = PlayerPrefs.GetFloat("TimeBoostMoney2x", 5);
        TimeBoostMoney4x = PlayerPrefs.GetFloat("TimeBoostMoney4x", 5);
        InvulTimer = PlayerPrefs.GetFloat("InvulTimer", 5);
        TimeBoost2x = PlayerPrefs.GetFloat("TimeBoost2x", 5);
        TimeBoost4x = PlayerPrefs.GetFloat("TimeBoost4x", 5);

        int[] stock = { PlusHealth, money2x, money4x, invul, boost2x, boost4x };
        // AddHealth 20 gives level 0 and 40 gives 1 by integer division. A time of 5 gives 0 and 7
        // gives 1, and the int cast truncates, so 6 gives 0.5 and then 0.
        float[] level = { AddHealth / 20 - 1, (TimeBoostMoney2x - 5) / 2, (TimeBoostMoney4x - 5) / 2, (InvulTimer - 5) / 2, (TimeBoost2x - 5) / 2, (TimeBoost4x - 5) / 2 };
        for (int i = 0; i < stock.Length; i++)
        {
            menu.Skills[i].text = Convert.ToString(stock[i]);
            menu.ItemShop[i].text = Convert.ToString(stock[i]);
            menu.UpgradeBarObj[i].sprite = menu.UpgradeBar[(int)level[i]];
        }
    }
}
