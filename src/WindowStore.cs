/*
 * Skin shop: browses skins by index, buys them with corn or a real-money purchase, and equips the
 * chosen one. skinNames, skinCornPrices, skinSprites and the skinDescriptions table run in
 * parallel by skin index. curSkinShowed is the skin on screen and curSkinSelected the one
 * equipped. Ownership lives in purchaser.skinsState, keyed by skin name. Every button ends in
 * UpdateSkinState, which redraws the counters and decides which buy, select and in-stock controls
 * are shown and usable.
 */
using UnityEngine;
using UnityEngine.UI;


public class WindowStore : MonoBehaviour,IWindow {

    public Purchaser purchaser;
    private IWindow callbackWindow;
    [SerializeField]
    private Text cornAmountText;
    [SerializeField]
    private Text goldCornAmountText;
    [SerializeField]
    private Text iceCornAmountText;
    [SerializeField]
    private Button skinCornBuyButton;
    [SerializeField]
    private Text skinCornBuyText;
    [SerializeField]
    private Button skinBuyButton;
    [SerializeField]
    private Button skinBuySimpleButton;
    [SerializeField]
    private Button skinSelectButton;
    [SerializeField]
    private Image skinImage;
    [SerializeField]
    private Text skinDescription;
    [SerializeField]
    private GameObject inStockObj;
    [SerializeField]
    private GameObject dollarPanelObj;
    [SerializeField]
    private GameObject dollarPanelSimpleObj;
    public string[] skinNames;
    /// <summary>
    /// Corn price per skin index; a price of 0 or less hides the corn option for that skin.
    /// </summary>
    public int[] skinCornPrices;
    [SerializeField]
    private Sprite[] skinSprites;
    public Texture[] skinBodyTextures;
    public Texture[] skinWingsTextures;

    //Skill parameters
    public float ace_JumpInc = 7.0f;

    public float gray_ExpMultiplierInc = 0.15f;

    public float druid_SpawnFoodChanceInc = 0.05f;

    public float druid_SpawnBranchChanceInc = 0.05f;

    public int gold_IncreaseFoodQualityValue = 2;

    public float storm_MoveSpeedInc = 3.0f;

    public float cyborg_attackDamageInc = 3;
    public int cyborg_healthInc = 100;

    public float ice_freezeResist = 0.5f;
    /// <summary>
    /// Index of the skin on screen, moved by NextSkinButton and used by every buy and select
    /// action.
    /// </summary>
    public int curSkinShowed;
    public int curSkinSelected = 7; // defaultSkin

    public void Open(IWindow callback_window = null)
    {
        if (callback_window != null) callbackWindow = callback_window;
        gameObject.SetActive(true);
        UpdateSkinState();
    }

    public void BackClose()
    {
        if (callbackWindow != null) callbackWindow.Open(this);
        gameObject.SetActive(false);
    }

    public void SkinCornBuyButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // Relies on UpdateSkinState having enabled this button only for unowned skins priced above
        // 0 that the player can afford.
        Managers.playerManager.SpendCorn(skinCornPrices[curSkinShowed]);
        // Marks ownership by name; PurchaseSuccess then redraws the panel as owned.
        purchaser.skinsState[skinNames[curSkinShowed]] = true;
        PurchaseSuccess();
        Managers.playerManager.UpdateTotalCorn();
        cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
    }

    public void SkinBuyButton()
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // Starts a store purchase by the skin's name; the redraw right after shows whatever
        // skinsState holds at that moment.
        purchaser.BuyProductID(skinNames[curSkinShowed]);
        UpdateSkinState();
    }

    public void SkinSelectButton(string skinName)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        // Inside a level, the old skin is unequipped before the new one is equipped on the player;
        // in Menu or Preload only the selection is recorded.
        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {
            Managers.playerManager.EquipSkin(curSkinSelected, false);
            Managers.playerManager.EquipSkin(curSkinShowed, true);
        }
        curSkinSelected = curSkinShowed;
        UpdateSkinState();
    }

    public void NextSkinButton(bool prevSkin = false)
    {
        Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
        if (!prevSkin)
        {
            // Wraps around: with 9 skins, next from 8 goes to 0 and previous from 0 goes to 8.
            if (curSkinShowed + 1 == skinNames.Length)
            {
                curSkinShowed = 0;
            }
            else
            {
                curSkinShowed++;
            }
        }
        else
        {
            if (curSkinShowed - 1 < 0)
            {
                curSkinShowed = skinNames.Length - 1;
            }
            else
            {
                curSkinShowed--;
            }
        }
        UpdateSkinState();
    }

    /// <summary>
    /// Redraws the panel; SkinCornBuyButton calls it after recording a corn purchase.
    /// </summary>
    public void PurchaseSuccess()
    {
        UpdateSkinState();
    }

    public void UpdateSkinState()
    {
        // Recompute the corn total first, so both the counter and the affordability test below use
        // it.
        Managers.playerManager.UpdateTotalCorn();
        cornAmountText.text = string.Format(" x {0}", Managers.playerManager.totalCornAmount);
        goldCornAmountText.text = string.Format(" {0}/{1}", Managers.playerManager.curGoldCorns, Managers.playerManager.maxGoldCorns);
        iceCornAmountText.text = string.Format(" {0}/{1}", Managers.itemManager.curIceCorns, Managers.itemManager.maxIceCorns);
        skinImage.sprite = skinSprites[curSkinShowed];
        skinDescription.text = LanguageScript.skinDescriptions[Managers.windowManager.windowSettings.curLanguage, curSkinShowed];
        // A skin name missing from skinsState shows the money panel with every buy and select
        // control disabled.
        if (purchaser.skinsState.ContainsKey(skinNames[curSkinShowed]))
        {
            if (purchaser.skinsState[skinNames[curSkinShowed]])
            {
                dollarPanelObj.SetActive(false);
                dollarPanelSimpleObj.SetActive(false);
                skinCornBuyButton.gameObject.SetActive(false);
                inStockObj.SetActive(true);

                // An owned skin is selectable only if it is not already the equipped one.
                if (curSkinSelected != curSkinShowed)
                {
                    skinSelectButton.interactable = true;
                }
                else
                {
                    skinSelectButton.interactable = false;
                }

            }
            else
            {
                // For a skin not owned, the ad-enabled flag picks which money panel appears, and
                // its buy button works only once the purchaser is initialized.
                if (purchaser.initialized) //purchaser can buy it
                {
                    if(Managers.playerManager.adScript.adEnable)
                    {
                        dollarPanelObj.SetActive(true);
                        dollarPanelSimpleObj.SetActive(false);
                    }
                    else
                    {
                        dollarPanelSimpleObj.SetActive(true);
                        dollarPanelObj.SetActive(false);
                    }

                    skinBuyButton.interactable = true;
                    skinBuySimpleButton.interactable = true;
                }
                else if(Managers.playerManager.adScript.adEnable)
                {
                    dollarPanelObj.SetActive(true);
                    dollarPanelSimpleObj.SetActive(false);
                    skinBuyButton.interactable = false;
                }
                else
                {               
                    dollarPanelSimpleObj.SetActive(true);
                    dollarPanelObj.SetActive(false);
                    skinBuySimpleButton.interactable = false;
                }

                // A price of 500 with 450 corn shows the corn button but leaves it disabled.
                if (skinCornPrices[curSkinShowed] > 0)//corn buy is available;
                {
                    skinCornBuyText.text = skinCornPrices[curSkinShowed].ToString();
                    skinCornBuyButton.gameObject.SetActive(true);
                    if (Managers.playerManager.totalCornAmount >= skinCornPrices[curSkinShowed])
                    {
                        skinCornBuyButton.interactable = true;
                    }
                    else
                    {
                        skinCornBuyButton.interactable = false;
                    }
                }
                else
                {
                    skinCornBuyButton.gameObject.SetActive(false);
                }
                
                inStockObj.SetActive(false);
                skinSelectButton.interactable = false;
            }
           
        }
        else
        {
            dollarPanelObj.SetActive(true);
            skinBuyButton.interactable = false;
            dollarPanelSimpleObj.SetActive(false);
            skinCornBuyButton.gameObject.SetActive(false);
            skinSelectButton.interactable = false;
            inStockObj.SetActive(false);
        }
    }
}
