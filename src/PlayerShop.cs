/*
 * Manages one selectable player skin in the shop. Purchases are kept in PlayerPrefs as "idPlayer"
 * plus the id set to 1. The chosen skin id is kept under "idPlayer", which RespawnPlayer reads to
 * spawn that skin. An unset key reads as 0, so skin 0 counts as chosen until another is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShop : MonoBehaviour
{
    public int idPlayer;
    public GameObject use;
    public GameObject buy;
    public Toggle toggle;
    public Text price;
    public int pricePlayer;
    public bool bought;

    /// <summary>
    /// Shows the price, swaps the buy button for the use button if this skin was bought, and sets
    /// the toggle to match the current selection.
    /// </summary>
    void Start()
    {
        price.text = pricePlayer.ToString();
        if (PlayerPrefs.GetInt("idPlayer" + idPlayer.ToString())==1)
        {
            bought = true;
        }
        if (bought)
        {
            setChange();
        }
        if(PlayerPrefs.GetInt("idPlayer")==idPlayer)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
    }

    public void clickBuy()
    {
        SoundManager.main.Tap();
        // A purchase deducts the price only when the saved balance covers it.
        if (PlayerPrefs.GetInt("Money") >= pricePlayer)
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - pricePlayer);
            bought = true;
            PlayerPrefs.SetInt("idPlayer" + idPlayer.ToString(), 1);
            setChange();
        }
    }
    public void clickUse()
    {
        SoundManager.main.Tap();
        Debug.Log("use " + idPlayer.ToString());
        PlayerPrefs.SetInt("idPlayer", idPlayer);
        toggle.isOn = true;
    }

    void setChange()
    {
        buy.SetActive(false);
        use.SetActive(true);
    }
}
