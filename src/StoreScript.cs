using UnityEngine;

/// <summary>
/// The gun store. It shows one gun at a time (next and previous); its button buys the shown gun
/// with coins while it is locked, and selects it once it is unlocked. Gun numbers are 1-based.
/// </summary>
public class StoreScript : MonoBehaviour
{
    public TopBarScript topBar;
    /// <summary>
    /// One per gun, shown while that gun is locked.
    /// </summary>
    public GameObject[] Locks;
    public TextMesh gunText;

    private int shownGun = 1;

    void OnEnable()
    {
        shownGun = PreferenceManager.getSelectedGun();
        refresh();
    }

    public void selectedGun(int gunNumber)
    {
        PreferenceManager.setSelectedGun(gunNumber);
        refresh();
    }

    void onNextGun()
    {
        shownGun = shownGun % Locks.Length + 1;
        refresh();
    }

    void onPrevGun()
    {
        shownGun = (shownGun + Locks.Length - 2) % Locks.Length + 1;
        refresh();
    }

    /// <summary>
    /// Without enough coins for a locked gun, the closest coin pack is offered instead.
    /// </summary>
    void onGunButton()
    {
        if (PreferenceManager.getIsGunUnLocked(shownGun))
        {
            selectedGun(shownGun);
            return;
        }
        int price = STATCONSTANTS.gunCoinPrice[shownGun - 1];
        if (PreferenceManager.getPlayerCoins() >= price)
        {
            PreferenceManager.decrementPlayerCoins(price);
            PreferenceManager.setIsGunUnLocked(shownGun, true);
            PlayServicesManager.AllGunsUnlockedAchievementCheck();
            selectedGun(shownGun);
            topBar.updateCashAndGems();
        }
        else
        {
            AdManager.showClosestOffer(true, price - PreferenceManager.getPlayerCoins());
        }
    }

    /// <summary>
    /// Opened from the menu it goes back to the menu; before a stage it starts the stage.
    /// </summary>
    public void onClose()
    {
        if (Constants.StoreFromMenu)
        {
            Constants.StoreFromMenu = false;
            Constants.Current_Scene = Constants.Android_Scene.MENU;
            gameObject.SetActive(false);
            topBar.btnBack.SetActive(false);
            topBar.MainMenu.SetActive(true);
        }
        else
        {
            Methods.getHud().onStoreClosed();
        }
    }

    void refresh()
    {
        for (int i = 0; i < Locks.Length; i++)
        {
            Locks[i].SetActive(!PreferenceManager.getIsGunUnLocked(i + 1));
        }
        string state = PreferenceManager.getSelectedGun() == shownGun ? "SELECTED"
            : PreferenceManager.getIsGunUnLocked(shownGun) ? "SELECT" : "BUY " + STATCONSTANTS.gunCoinPrice[shownGun - 1];
        gunText.text = "GUN " + shownGun + " HIT POWER : " + STATCONSTANTS.gunAttack[shownGun - 1] + " " + state;
    }
}
