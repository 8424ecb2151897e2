/*
 * Runs a shop screen that sells stackable upgrades for four guns plus shield and magnet, storing
 * each purchase count in PlayerPrefs and deriving prices from those counts. Buy buttons call
 * ShowConfirm, which checks the coin balance against the shown price and opens a confirm window;
 * ConfirmYes then hands the remembered item to BuyItem, which checks again, charges and
 * increments. After Start and after every purchase, the same three steps run in order: updatePrice
 * rewrites the gun prices, soldOutCheck overwrites capped items with 999999 and hides their
 * buttons, and updatePersistant copies all six price texts into Persistant. The price Text fields
 * are the shared state, since the coin checks, the charge and Persistant all parse them back to
 * integers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PurchaseItems : MonoBehaviour
{
    public Camera Cam;
    public int ShieldCost;
    public int MagnetCost;
    public int Gun2BulletCost;
    public int Gun3BulletCost;
    public int Gun4BulletCost;
    public int Gun5BulletCost;
    public GameObject insufficentCoins;
    public Text ShieldCountTxt;
    public Text Gun2BulletCount;
    public Text Gun3BulletCount;
    public Text Gun4BulletCount;
    public Text Gun5BulletCount;
    public Text MagnetCount;
    public Text ShieldPriceTxt;
    public Text MagnetPrice;
    public Text Gun2BulletPrice;
    public Text Gun3BulletPrice;
    public Text Gun4BulletPrice;
    public Text Gun5BulletPrice;
    /// <summary>
    /// Indexed 0 shield, 1 magnet, then 2 to 5 for the rocket, flame, harpoon and lazer guns;
    /// SoldOut and BuyButtons use the same order, and the confirm preview copies its sprite from
    /// here.
    /// </summary>
    public GameObject[] TweenedObjs;
    public GameObject[] SoldOut;
    public GameObject[] BuyButtons;
    public GameObject ConfirmWindow;
    public GameObject ConfirmItem;
    /// <summary>
    /// ShowConfirm sets this to AmmoText for the four guns and to TimeText for shield and magnet.
    /// </summary>
    public Image ConfirmDescription;
    public Sprite AmmoText;
    public Sprite TimeText;
    /// <summary>
    /// Item key from the last ShowConfirm that passed its coin check; ConfirmYes passes it to
    /// BuyItem.
    /// </summary>
    string ConfirmString;
    /// <summary>
    /// Index into TweenedObjs whose sprite Update copies into ConfirmItem each frame, with 9
    /// meaning no copying. Only shield (0) and magnet (1) set a real index, and because the field
    /// starts at 0 the shield sprite is mirrored even before any ShowConfirm.
    /// </summary>
    int CurrentConfirmInt;

    void Start()
    {
        // Missing PlayerPrefs keys count as zero; these labels are written again by updatePrice at
        // the end of Start.
        Gun2BulletCount.text = "" + PlayerPrefs.GetInt("Gun2BulletCount", 0);
        Gun3BulletCount.text = "" + PlayerPrefs.GetInt("Gun3BulletCount", 0);
        Gun4BulletCount.text = "" + PlayerPrefs.GetInt("Gun4BulletCount", 0);
        Gun5BulletCount.text = "" + PlayerPrefs.GetInt("Gun5BulletCount", 0);
        ShieldCountTxt.text = "" + PlayerPrefs.GetInt("ShieldCount", 0);
        MagnetCount.text = "" + PlayerPrefs.GetInt("ShieldCount", 0);

        // Price is (count + 1) times cost, so with a cost of 100 and two bought the next shows
        // 300. updatePrice below overwrites the four gun prices, while shield and magnet keep this
        // value.
        Gun2BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun2BulletCount", 0) + 1) * Gun2BulletCost;
        Gun3BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun3BulletCount", 0) + 1) * Gun3BulletCost;
        Gun4BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun4BulletCount", 0) + 1) * Gun4BulletCost;
        Gun5BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun5BulletCount", 0) + 1) * Gun5BulletCost;
        ShieldPriceTxt.text = "" + (PlayerPrefs.GetInt("ShieldCount", 0) + 1) * ShieldCost;
        MagnetPrice.text = "" + (PlayerPrefs.GetInt("MagnetCount", 0) + 1) * MagnetCost;

        //set loops
        TweenedObjs[0].GetComponent<RectTransform>().DOAnchorPos(
            TweenedObjs[0].GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 50), 1).SetLoops(-1, LoopType.Yoyo);
        TweenedObjs[1].GetComponent<RectTransform>().DOAnchorPos(
            TweenedObjs[1].GetComponent<RectTransform>().anchoredPosition + new Vector2(0, 50), 1).SetLoops(-1, LoopType.Yoyo);
        // Guns rock between their start rotation and a fixed z angle of 7 degrees (13 for index 5)
        // each second, while the first two items bob 50 units up and back; SetLoops(-1) repeats
        // without end.
        TweenedObjs[2].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 7), 1.0f).SetLoops(-1, LoopType.Yoyo);
        TweenedObjs[3].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 7), 1.0f).SetLoops(-1, LoopType.Yoyo);
        TweenedObjs[4].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 7), 1.0f).SetLoops(-1, LoopType.Yoyo);
        TweenedObjs[5].GetComponent<RectTransform>().DORotate(new Vector3(0, 0, 13), 1.0f).SetLoops(-1, LoopType.Yoyo);

        //set bought items to sold out
        updatePrice();
        // Must follow updatePrice, which would otherwise replace a capped gun's 999999 with a
        // computed price; updatePersistant comes last so Persistant receives the final texts.
        soldOutCheck();
		updatePersistant();
    }

    public void updatePrice()
    {
        // Gun prices are (count + 1) times cost minus 100, or minus 50 for the lazer. With a cost
        // of 100, count 0 gives 0, count 1 gives 100 and count 2 gives 200.
        Gun2BulletPrice.text = "" + ((PlayerPrefs.GetInt("Gun2BulletCount", 0) + 1) * Gun2BulletCost - 100);
        Gun3BulletPrice.text = "" + ((PlayerPrefs.GetInt("Gun3BulletCount", 0) + 1) * Gun3BulletCost - 100);
        Gun4BulletPrice.text = "" + ((PlayerPrefs.GetInt("Gun4BulletCount", 0) + 1) * Gun4BulletCost - 100);
        Gun5BulletPrice.text = "" + ((PlayerPrefs.GetInt("Gun5BulletCount", 0) + 1) * Gun5BulletCost - 50);

		// Only these exact results are replaced: 0 becomes 50 for the first three guns, and 50
		// becomes 100 for the lazer, so with a lazer cost of 100 the first upgrade shows 100. Any
		// other result, including a negative one from a cost below the discount, stays as
		// computed.
		if (int.Parse(Gun2BulletPrice.text) == 0)
			Gun2BulletPrice.text = "50";

		if (int.Parse(Gun3BulletPrice.text) == 0)
			Gun3BulletPrice.text = "50";

		if (int.Parse(Gun4BulletPrice.text) == 0)
			Gun4BulletPrice.text = "50";

		if (int.Parse(Gun5BulletPrice.text) == 50)
			Gun5BulletPrice.text = "100";

        // Also refreshes every count label from PlayerPrefs, so callers need not set them.
        Gun2BulletCount.text = "" + PlayerPrefs.GetInt("Gun2BulletCount", 0);
        Gun3BulletCount.text = "" + PlayerPrefs.GetInt("Gun3BulletCount", 0);
        Gun4BulletCount.text = "" + PlayerPrefs.GetInt("Gun4BulletCount", 0);
        Gun5BulletCount.text = "" + PlayerPrefs.GetInt("Gun5BulletCount", 0);
        MagnetCount.text = "" + PlayerPrefs.GetInt("MagnetCount", 0);
        ShieldCountTxt.text = "" + PlayerPrefs.GetInt("ShieldCount", 0);
    }

	/// <summary>
	/// Each frame, unless CurrentConfirmInt is 9, copies the current sprite of that TweenedObjs
	/// entry into ConfirmItem, so a shield or magnet preview follows any sprite change on its
	/// source. The copying continues after the window closes, until the next ShowConfirm sets 9.
	/// </summary>
	void Update ()
    {
        if(CurrentConfirmInt == 9)
        {
            return;
        }

        ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[CurrentConfirmInt].GetComponent<Image>().sprite;
	}

    /// <summary>
    /// Resets the sentinel and description first, then opens the window only when the current
    /// balance reaches the price parsed from that item's text. A 999999 sold-out price blocks any
    /// smaller balance, and an unknown item string opens nothing.
    /// </summary>
    public void ShowConfirm(string item)
    {
        SoundController.Static.PlayClickSound();

        CurrentConfirmInt = 9;
        ConfirmDescription.sprite = AmmoText;

        switch (item)
        {
            case "rocket":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun2BulletPrice.text))
                {
                    // Shows the item's shop sprite at native size and scale 1, and remembers the
                    // key for ConfirmYes.
                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[2].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    activateConfirm();
                }
                break;
			case "flame":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun3BulletPrice.text))
                {
                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[3].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    activateConfirm();
                }

                break;
			case "harpoon":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun4BulletPrice.text))
                {
                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[4].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    activateConfirm();
                }



                break;
			case "lazer":

                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun5BulletPrice.text))
                {
                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[5].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    activateConfirm();
                }

                break;
            case "shield":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(ShieldPriceTxt.text))
                {

                    // Shield and magnet use TimeText and set CurrentConfirmInt so that Update
                    // keeps the preview sprite in step with its TweenedObjs source.
                    ConfirmDescription.sprite = TimeText;

                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[0].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    CurrentConfirmInt = 0;
                    activateConfirm();
                }
                break;
            case "magnet":
                // Set before the coin check, so the description sprite changes even when the
                // window stays closed.
                ConfirmDescription.sprite = TimeText;

                if (TotalCoins.Static.getCoinCount() >= int.Parse(MagnetPrice.text))
                {
                    ConfirmItem.GetComponent<Image>().sprite = TweenedObjs[1].GetComponent<Image>().sprite;
                    ConfirmItem.transform.localScale = Vector3.one;
                    ConfirmItem.GetComponent<Image>().SetNativeSize();

                    ConfirmString = item;
                    CurrentConfirmInt = 1;
                    activateConfirm();
                }
                break;
        }
    }

    /// <summary>
    /// Enables the window, then fades its image to 75 percent alpha over half a second.
    /// </summary>
    void activateConfirm()
    {
        ConfirmWindow.SetActive(true);
        ConfirmWindow.GetComponent<Image>().DOFade(.75f, .5f);
    }

    /// <summary>
    /// Starts a fade back to zero alpha but hides the window at once, then buys whatever
    /// ConfirmString holds.
    /// </summary>
    public void ConfirmYes()
    {
        SoundController.Static.PlayClickSound();

        ConfirmWindow.GetComponent<Image>().DOFade(0, .5f);
        ConfirmWindow.SetActive(false);

        BuyItem(ConfirmString);
    }

    /// <summary>
    /// Closes the window like ConfirmYes but buys nothing; ConfirmString keeps its value.
    /// </summary>
    public void ConfirmNo()
    {
        SoundController.Static.PlayClickSound();

        ConfirmWindow.GetComponent<Image>().DOFade(0, .5f);
        ConfirmWindow.SetActive(false);
    }

    /// <summary>
    /// Charges the price shown in the text. Coins are checked again because the balance may have
    /// changed since ShowConfirm. At the cap (10 per gun, 5 for shield or magnet) it returns early,
    /// skipping updatePrice, soldOutCheck and updatePersistant.
    /// </summary>
    void BuyItem (string item)
    {
        switch (item)
        {
            case "rocket":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun2BulletPrice.text))
                {
                    // At the cap of 10 the purchase is refused without charging. With a balance of
                    // 500 and a shown price of 300 at count 3, the count becomes 4 and 300 coins
                    // are taken, leaving 200.
                    if (PlayerPrefs.GetInt("Gun2BulletCount", 0) == 10)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("Gun2BulletCount", PlayerPrefs.GetInt("Gun2BulletCount", 0) + 1);

                    // Charges the text still showing, which was computed for the count before the
                    // increment above; the text is rewritten only afterwards.
                    TotalCoins.Static.SubtractCoins(int.Parse(Gun2BulletPrice.text));

					Gun2BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun2BulletCount", 0) + 1) * Gun2BulletCost;

                    Gun2BulletCount.text = "" + PlayerPrefs.GetInt("Gun2BulletCount", 0);

                    // Skips the punch while an earlier punch still has the label scaled above
                    // 1.05, so a new punch never starts from an enlarged scale.
                    if(Gun2BulletCount.transform.localScale.x <= 1.05f)
                    {
                        Gun2BulletCount.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[2].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
            case "flame":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun3BulletPrice.text))
                {
                    if (PlayerPrefs.GetInt("Gun3BulletCount", 0) == 10)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("Gun3BulletCount", PlayerPrefs.GetInt("Gun3BulletCount", 0) + 1);
                    TotalCoins.Static.SubtractCoins(int.Parse(Gun3BulletPrice.text));

					Gun3BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun3BulletCount", 0) + 1) * Gun3BulletCost;

                    Gun3BulletCount.text = "" + PlayerPrefs.GetInt("Gun3BulletCount", 0);

                    if (Gun3BulletCount.transform.localScale.x <= 1.05f)
                    {
                        Gun3BulletCount.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[3].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
			case "harpoon":
               
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun4BulletPrice.text))
                {
                    if (PlayerPrefs.GetInt("Gun4BulletCount", 0) == 10)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("Gun4BulletCount", PlayerPrefs.GetInt("Gun4BulletCount", 0) + 1);
                    TotalCoins.Static.SubtractCoins(int.Parse(Gun4BulletPrice.text));

					Gun4BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun4BulletCount", 0) + 1) * Gun4BulletCost;

                    Gun4BulletCount.text = "" + PlayerPrefs.GetInt("Gun4BulletCount", 0);

                    if (Gun4BulletCount.transform.localScale.x <= 1.05f)
                    {
                        Gun4BulletCount.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[4].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
			case "lazer":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(Gun5BulletPrice.text))
                {
                    if (PlayerPrefs.GetInt("Gun5BulletCount", 0) == 10)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("Gun5BulletCount", PlayerPrefs.GetInt("Gun5BulletCount", 0) + 1);
                    TotalCoins.Static.SubtractCoins(int.Parse(Gun5BulletPrice.text));

					Gun5BulletPrice.text = "" + (PlayerPrefs.GetInt("Gun5BulletCount", 0) + 1) * Gun5BulletCost;

                    Gun5BulletCount.text = "" + PlayerPrefs.GetInt("Gun5BulletCount", 0);

                    if (Gun5BulletCount.transform.localScale.x <= 1.05f)
                    {
                        Gun5BulletCount.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[5].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
            case "shield":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(ShieldPriceTxt.text))
                {
                    // Shield and magnet cap at 5 rather than 10, and updatePrice does not touch
                    // their prices, so the (count + 1) times cost value written below stays unless
                    // soldOutCheck replaces it.
                    if (PlayerPrefs.GetInt("ShieldCount", 0) == 5)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("ShieldCount", PlayerPrefs.GetInt("ShieldCount", 0) + 1);

                    TotalCoins.Static.SubtractCoins(int.Parse(ShieldPriceTxt.text));
                    ShieldPriceTxt.text = "" + (PlayerPrefs.GetInt("ShieldCount", 0) + 1) * ShieldCost;
                    ShieldCountTxt.text = "" + PlayerPrefs.GetInt("ShieldCount", 0);

                    if (ShieldCountTxt.transform.localScale.x <= 1.05f)
                    {
                        ShieldCountTxt.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[0].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
            case "magnet":
                if (TotalCoins.Static.getCoinCount() >= int.Parse(MagnetPrice.text))
                {
                    if (PlayerPrefs.GetInt("MagnetCount", 0) == 5)
                    {
                        return;
                    }
                    PlayerPrefs.SetInt("MagnetCount", PlayerPrefs.GetInt("MagnetCount", 0) + 1);

                    TotalCoins.Static.SubtractCoins(int.Parse(MagnetPrice.text));
                    MagnetPrice.text = "" + (PlayerPrefs.GetInt("MagnetCount", 0) + 1) * MagnetCost;
                    MagnetCount.text = "" + PlayerPrefs.GetInt("MagnetCount", 0);

                    if (MagnetCount.transform.localScale.x <= 1.05f)
                    {
                        MagnetCount.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                        TweenedObjs[1].transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f, 5, 1);
                    }
                }
                break;
        }

        // The price texts end on updatePrice's formula, not on the one written above, with sold-out
        // items at 999999, and Persistant gets those prices.
        updatePrice();
        soldOutCheck();
		updatePersistant();
    }

	/// <summary>
	/// Persistant.Prices order is 0 to 3 for the rocket, flame, harpoon and lazer, then 4 shield
	/// and 5 magnet. Every price text must parse as an integer, or int.Parse throws.
	/// </summary>
	void updatePersistant()
	{
		Persistant.Static.Prices[0] = int.Parse(Gun2BulletPrice.text);
		Persistant.Static.Prices[1] = int.Parse(Gun3BulletPrice.text);
		Persistant.Static.Prices[2] = int.Parse(Gun4BulletPrice.text);
		Persistant.Static.Prices[3] = int.Parse(Gun5BulletPrice.text);
		Persistant.Static.Prices[4] = int.Parse(ShieldPriceTxt.text);
		Persistant.Static.Prices[5] = int.Parse(MagnetPrice.text);
	}

    /// <summary>
    /// For each item at its cap, sets the price text to 999999, shows its SoldOut marker, hides its
    /// buy button and requests its achievement. This runs on every Start and every BuyItem, so the
    /// request repeats while an item stays capped.
    /// </summary>
    private void soldOutCheck()
    {
        if (PlayerPrefs.GetInt("Gun2BulletCount", 0) == 10)
        {
            Gun2BulletPrice.text = "999999";
            SoldOut[2].SetActive(true);
            BuyButtons[2].SetActive(false);
            StanAsset.instance.UnlockFollowingAchievement("achievement_i_love_explosions");

        }
        if (PlayerPrefs.GetInt("Gun3BulletCount", 0) == 10)
        {
            Gun3BulletPrice.text = "999999";
            SoldOut[3].SetActive(true);
            BuyButtons[3].SetActive(false);
           StanAsset.instance.UnlockFollowingAchievement("achievement_ready_to_set_the_world_on_fire");
        }
        if (PlayerPrefs.GetInt("Gun4BulletCount", 0) == 10)
        {
            Gun4BulletPrice.text = "999999";
            SoldOut[4].SetActive(true);
            BuyButtons[4].SetActive(false);
            StanAsset.instance.UnlockFollowingAchievement("achievement_this_could_bring_down_a_whale");

        }
        if (PlayerPrefs.GetInt("Gun5BulletCount", 0) == 10)
        {
            Gun5BulletPrice.text = "999999";
            SoldOut[5].SetActive(true);
            BuyButtons[5].SetActive(false);
            StanAsset.instance.UnlockFollowingAchievement("achievement_im_a_charging_mah_lazer");

        }
        if (PlayerPrefs.GetInt("ShieldCount", 0) == 5)
        {
            ShieldPriceTxt.text = "999999";
            BuyButtons[0].SetActive(false);
            SoldOut[0].SetActive(true);
            StanAsset.instance.UnlockFollowingAchievement("achievement_im_invincible");

        }
        if (PlayerPrefs.GetInt("MagnetCount", 0) == 5)
        {
            MagnetPrice.text = "999999";
            BuyButtons[1].SetActive(false);
            SoldOut[1].SetActive(true);
            StanAsset.instance.UnlockFollowingAchievement("achievement_i_wish_this_worked_for_relationships");

        }

        // The second achievement is checked only inside the first: all four guns at 10, then
        // shield and magnet both at 5.
        if (PlayerPrefs.GetInt("Gun2BulletCount", 0) == 10 &&
            PlayerPrefs.GetInt("Gun3BulletCount", 0) == 10 &&
            PlayerPrefs.GetInt("Gun4BulletCount", 0) == 10 &&
            PlayerPrefs.GetInt("Gun5BulletCount", 0) == 10)
        {
            StanAsset.instance.UnlockFollowingAchievement("achievement_gunslinger");
            if (PlayerPrefs.GetInt("ShieldCount", 0) == 5 &&
            PlayerPrefs.GetInt("MagnetCount", 0) == 5)
            {
                StanAsset.instance.UnlockFollowingAchievement("achievement_locked_and_loaded");
            }
        }
    }
}
