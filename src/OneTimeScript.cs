/*
 * Runs a one-time discount offer for the third gun slot. On first start it shows that gun with its
 * damage, its original price and a price cut to a quarter, and logs a "Promo" analytics event.
 * Buying with enough coins unlocks and selects gun 3, spends the coins, and updates the top bar
 * and store. Without enough coins it opens the coin panel with the shortfall. Each close step
 * appends to promoString and logs it, and closing restores the scene saved on enable.
 */
using UnityEngine;

public class OneTimeScript : MonoBehaviour
{

	const int DISCOUNT_PERCENTAGE = 75;
	const float tweenScale = 1.2f;
	const float tweenTime = 0.25f;

	[SerializeField]
	private GameObject[] Guns;

	[SerializeField]
	private TextMesh txtDamage, txtDiscountPercent, txtOriginalPrice, txtDiscountedPrice;
	[SerializeField]
	private GameObject boughtDialog, warningDialog, CoinBuyPanel;

	private int discountPrice;

	public TopBarScript topBar;
	private Constants.Android_Scene Prev_Scene;


	void OnEnable ()
	{
		// The scene is saved before it is overwritten so that OnCloseNo and OnContinue can restore
		// it.
		Prev_Scene = Constants.Current_Scene;
		Constants.Current_Scene = Constants.Android_Scene.ONETIMEOFFER;
	}
	// Use this for initialization
	void Start ()
	{
		setDetails ();
		Constants.promoString = "Promo";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
	}

	void setDetails ()
	{
		Constants.isOneTimeShowing = true;
		for (int i = 0; i < Guns.Length; i++) {
			Guns [i].SetActive (false);
		}
		Guns [2].SetActive (true);
		// Takes the floor of a quarter of the price: 1000 gives 250, and 999 gives 249.
		discountPrice = Mathf.FloorToInt (STATCONSTANTS.gunCoinPrice [2] * 0.25f);
		txtDamage.text = "HIT POWER : " + STATCONSTANTS.gunAttack [2];
		txtDiscountPercent.text = DISCOUNT_PERCENTAGE + "% OFF";
		txtOriginalPrice.text = STATCONSTANTS.gunCoinPrice [2] + "";
		txtDiscountedPrice.text = discountPrice + "";
		applyTweens ();
	}

	void OnBuy ()
	{
		if (PreferenceManager.getPlayerCoins () >= discountPrice) {
			Constants.promoString += ":BuyGun";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
			// The preference and store calls use gun 3, while the Guns, price and Locks arrays use
			// index 2.
			PreferenceManager.setIsGunUnLocked (3, true);
			PreferenceManager.setSelectedGun (3);
			PreferenceManager.decrementPlayerCoins (discountPrice);
			PlayServicesManager.AllGunsUnlockedAchievementCheck();
			boughtDialog.SetActive (true);
			topBar.updateCashAndGems ();
			topBar.storeScript.selectedGun (3);
			topBar.storeScript.Locks [2].SetActive (false);
		} else {
			Constants.CashSelected = false;
			Constants.isoneTimeOffer = true;
			CoinBuyPanel.SetActive (true);
			// Example: a price of 249 with 100 coins gives a shortfall of 149.
			int coinShortfall = discountPrice - PreferenceManager.getPlayerCoins ();
			AdManager.showClosestOffer (true, coinShortfall);
		}
	}

	void OnClose ()
	{
		// While the coin panel is open, a close only hides it; the confirm dialog appears only
		// when no panel is showing.
		if (CoinBuyPanel.activeSelf) {
			CoinBuyPanel.SetActive (false);
		} else {
			warningDialog.SetActive (true);
			Constants.promoString += ":CloseConfirmDialogue";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
		}
	}

	void OnCloseYes ()
	{
		warningDialog.SetActive (false);
		Constants.promoString += ":CloseCancel";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
	}

	void OnCloseNo ()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
		Constants.promoString += ":CloseConfirm";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
	}

	void OnContinue ()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
	}

	void applyTweens ()
	{
		upDownTween (txtDiscountedPrice.gameObject);
		upDownTween (txtDiscountPercent.gameObject);

	}

	void upDownTween (GameObject go)
	{
		LeanTween.scale (go, new Vector3 (tweenScale, tweenScale, tweenScale), tweenTime).setLoopPingPong ();

	}
}
