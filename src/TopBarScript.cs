using UnityEngine;

/// <summary>
/// The bar over the menus and the result screen: cash, coins, energy with the time until it is
/// full, the XP level, and the back button.
/// </summary>
public class TopBarScript : MonoBehaviour
{
    public GameObject btnBack;
    /// <summary>
    /// The result panel; null in the menu scene.
    /// </summary>
    public GameObject levelComplete;
    /// <summary>
    /// The main menu; null in the gameplay scene.
    /// </summary>
    public GameObject MainMenu;
    public StoreScript storeScript;
    public GameObject levelMap;
    public TextMesh cashText, coinsText, energyText, energyTimeText, xpLevelText;
    public Transform energyBar;

    void OnEnable()
    {
        updateCashAndGems();
        updateBars();
    }

    void Update()
    {
        updateBars();
    }

    public void updateCashAndGems()
    {
        cashText.text = PreferenceManager.getPlayerCash().ToString();
        coinsText.text = PreferenceManager.getPlayerCoins().ToString();
    }

    public void updateBars()
    {
        float energy = EnergyHandler.Instance.getEnergyInPercent();
        energyBar.localScale = new Vector3(energy, 1f, 1f);
        energyText.text = Mathf.FloorToInt(energy * EnergyHandler.MAX_ENERGY) + "/" + EnergyHandler.MAX_ENERGY;
        int seconds = Mathf.CeilToInt(EnergyHandler.REMAINING_TIME_IN_SECONDS);
        energyTimeText.text = seconds > 0 ? (seconds / 60) + ":" + (seconds % 60).ToString("00") : "FULL";
        xpLevelText.text = PreferenceManager.getXpLevel().ToString();
    }

    /// <summary>
    /// From the store the store closes. From the level map it goes back to the menu: the map over
    /// the menu just closes, and the map after a result screen goes back to the menu scene, since
    /// that stage's result has already been taken.
    /// </summary>
    void onBackPressed()
    {
        if (Constants.Current_Scene == Constants.Android_Scene.STORE)
        {
            storeScript.onClose();
        }
        else if (Constants.prevScene == Constants.Android_Scene.MENU)
        {
            levelMap.SetActive(false);
            btnBack.SetActive(false);
            Constants.Current_Scene = Constants.Android_Scene.MENU;
        }
        else
        {
            Constants.Current_Scene = Constants.Android_Scene.MENU;
            Methods.LoadScene("Menus");
        }
    }
}
