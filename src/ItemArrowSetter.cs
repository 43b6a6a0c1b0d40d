/*
 * Runs the fighter carousel on the selection screen. The left and right arrows step a wrapping
 * index over the characters list, and each change re-renders the lock panel, skin slots and
 * purchase buttons for that fighter. Fighters unlock through a rewarded ad, soft coins or hard
 * coins, and skins are bought with either currency. Index changes are saved and raised through
 * OnChangeItem, which SetSkin listens to while enabled. Arrow moves also update
 * DefaultCharacterSelectionScreen's hover index and CharacterSelectionManager's description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemArrowSetter : MonoBehaviour
{
    [Header("Setup")]
    public List<OwnCharacterInfo> characters;

    DefaultCharacterSelectionScreen dcss;
    CharacterSelectionManager csm;

    int currentItemR;
    /// <summary>
    /// Any negative value becomes the last index and any value at or past Count becomes 0; for
    /// example, with 5 characters, -1 becomes 4 and 5 becomes 0.
    /// </summary>
    public int currentItem
    {
        set
        {
            if (value < 0)
            {
                currentItemR = characters.Count - 1;
            }
            else if (value >= characters.Count)
            {
                currentItemR = 0;
            }
            else
            {
                currentItemR = value;
            }
            // The wrapped value is read back through the getter and saved, then listeners are
            // notified.
            SerializationManager.SaveFile("CurrentItem", currentItem);
            NotifyChangeItem();
        }
        get
        {
            return currentItemR;
        }
    }

    /// <summary>
    /// Raised after every index change; SetSkin is subscribed while this component is enabled.
    /// </summary>
    public event EventHandler OnChangeItem;
    public delegate void EventHandler();

    public void NotifyChangeItem()
    {
        if (OnChangeItem != null)
        {
            OnChangeItem();
        }
    }
    [Header("UI References")]
    public Text order;
    public Text boxerName;
    public Button unlockButton;
    public Button buyButton;
    public Button buyButtonHC;
    public Button comingSoonButton;
    public Button selectButton;
    public GameObject unlockPanel;
    public Button arrowLeft;
    public Button arrowRight;
    /// <summary>
    /// Set only when Unlock starts a rewarded ad. Adman.OnGetReward is static and other screens
    /// also trigger it, so OnUnlock checks this flag.
    /// </summary>
    bool active;

    public List<GameObject> skinsContainers = new List<GameObject>();
    public List<Image> skinsImage = new List<Image>();

    void OnEnable()
    {
        OnChangeItem += SetSkin;
        Adman.OnGetReward += OnUnlock;
    }

    void OnDisable()
    {
        OnChangeItem -= SetSkin;
        Adman.OnGetReward -= OnUnlock;
    }
    void Start()
    {
        // Both components must sit on the parent object.
        dcss = transform.parent.GetComponent<DefaultCharacterSelectionScreen>();
        csm = transform.parent.GetComponent<CharacterSelectionManager>();
        
        SetInitCurrentItem();
        SetSkin();
        unlockButton.onClick.AddListener(Unlock);
        buyButton.onClick.AddListener(BuyCharacter);
        buyButtonHC.onClick.AddListener(BuyCharacterHC);

        arrowLeft.onClick.AddListener(Left);  
        arrowRight.onClick.AddListener(Right);

    }
    void SetInitCurrentItem()
    {
        GuiManager.GetSelectedBoxer();
    }
    void SetSkin()
    {
        // An unlocked fighter becomes the selected item and shows the select button; a locked one
        // shows the unlock panel instead.
        if(characters[currentItem].unlocked)
        {
            unlockPanel.SetActive(false);
            characters[currentItem].SelectItem();
            selectButton.gameObject.SetActive(true);
        }
        else
        {
            unlockPanel.SetActive(true);
            selectButton.gameObject.SetActive(false);
        } 

        #region Skins
        // Child 0 of each container is the owned view and child 1 the locked view, with the price
        // label at the nested child path. The fighter's skins list needs at least as many entries
        // as skinsContainers and skinsImage.
        for(int i = 0; i < skinsContainers.Count; i++)
        {
            
            if(characters[currentItem].skins[i].unlocked)
            {
                skinsContainers[i].transform.GetChild(0).gameObject.SetActive(true);
                skinsContainers[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                skinsContainers[i].transform.GetChild(0).gameObject.SetActive(false);
                skinsContainers[i].transform.GetChild(1).gameObject.SetActive(true);
                skinsContainers[i].transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = characters[currentItem].skins[i].skinPrice.ToString();
            }
            
        }

        for (int i = 0; i < skinsImage.Count; i++)
        {
            skinsImage[i].sprite = characters[currentItem].skins[i].skinRender;
        }

        #endregion

        // The fighter's unlock method decides which one of the four unlock buttons is shown. None
        // maps to the button that unlocks by rewarded ad.
        if (characters[currentItem].unlockMethod == OwnCharacterInfo.UnlockMethod.None)
        {
            unlockButton.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(false);
            buyButtonHC.gameObject.SetActive(false);
            comingSoonButton.gameObject.SetActive(false);
        }
        else if (characters[currentItem].unlockMethod == OwnCharacterInfo.UnlockMethod.SoftCoins)
        {
            unlockButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(true);
            buyButtonHC.gameObject.SetActive(false);
            comingSoonButton.gameObject.SetActive(false);
        }
        else if (characters[currentItem].unlockMethod == OwnCharacterInfo.UnlockMethod.HardCoins)
        {
            buyButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(false);
            buyButtonHC.gameObject.SetActive(true);
            comingSoonButton.gameObject.SetActive(false);
        }
        else if (characters[currentItem].unlockMethod == OwnCharacterInfo.UnlockMethod.ComingSoon)
        {
            buyButton.gameObject.SetActive(false);
            unlockButton.gameObject.SetActive(false);
            buyButtonHC.gameObject.SetActive(false);
            comingSoonButton.gameObject.SetActive(true);
        }



        // Price labels are filled only for the buy button now visible, and both currencies use the
        // same price field.
        if (buyButton.gameObject.activeSelf)
        {    
            buyButton.transform.GetChild(0).GetComponent<Text>().text = characters[currentItem].price.ToString();
        }

        if (buyButtonHC.gameObject.activeSelf)
        {    
            buyButtonHC.transform.GetChild(0).GetComponent<Text>().text = characters[currentItem].price.ToString();
        }
    }
    void Left()
    {
        // Going below 0 wraps to the last fighter. The setter's event reruns SetSkin before the
        // hover index and description update.
        currentItem--;
        dcss.SetHoverIndex(1, currentItem);
        CharacterSelectionManager.instance.ShowDescription();
    }
    void Right()
    {
        // Going past the end wraps back to index 0.
        currentItem++;
        dcss.SetHoverIndex(1, currentItem);
        CharacterSelectionManager.instance.ShowDescription();

    }

    void Unlock()
    {
        // Does nothing when no rewarded ad is ready. Otherwise it flags the request, and OnUnlock
        // finishes once the reward event arrives.
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }
        active = true;
        Adman.instance.ShowRewardedAd();
    }
    void OnUnlock()
    {
        // Only a reward from an ad started by Unlock counts. The flag is cleared first, so a
        // second reward event does nothing.
        if (!active)
        {
            return;
        }
        active = false;
        characters[currentItem].unlocked = true;
        characters[currentItem].SelectItem();
        unlockPanel.SetActive(false);

        // Logs the name currently shown in CharacterSelectionManager's name label.
        AnalyticsManager.instance.SendEvent("Characters", "UnlockedByVideo", csm.name.text, -1);


        selectButton.gameObject.SetActive(true);
    }
    void BuyCharacter()
    {
        // Paying through GuiManager.coins saves the balance and fires the coin change event. With
        // too few coins, only a message is shown.
        if (GuiManager.coins >= characters[currentItem].price)
        {
            GuiManager.coins -= characters[currentItem].price;
            active = false;
            characters[currentItem].unlocked = true;
            characters[currentItem].SelectItem();
            unlockPanel.SetActive(false);

            MsgManager.SendMsg("Congratulations! You have a new fighter.");
            AnalyticsManager.instance.SendEvent("Characters", "UnlockedByCoins", csm.name.text, -1);

            selectButton.gameObject.SetActive(true);
        }
        else
        {
            MsgManager.SendMsg("Sorry, you don't have enough money");
        }
    }

    void BuyCharacterHC()
    {
        // Same flow as BuyCharacter, but the price is checked against and taken from hard coins.
        if (GuiManager.hardCoins >= characters[currentItem].price)
        {
            GuiManager.hardCoins -= characters[currentItem].price;
            active = false;
            characters[currentItem].unlocked = true;
            characters[currentItem].SelectItem();
            unlockPanel.SetActive(false);

            MsgManager.SendMsg("Congratulations! You have a new fighter.");
            AnalyticsManager.instance.SendEvent("Characters", "UnlockedByHardCoins", csm.name.text, -1);

            selectButton.gameObject.SetActive(true);
        }
        else
        {
            MsgManager.SendMsg("Sorry, you don't have enough notes");
        }
    }

    public void BuySkin(int index)
    {
        // Skin slot 3 is priced in hard coins and every other slot in soft coins.
        if (index == 3) //hardCoins
        {
            if (GuiManager.hardCoins >= characters[currentItem].skins[index].skinPrice)
            {
                // The skin is marked unlocked before payment, then SetSkin re-renders the slots so
                // it shows as owned.
                characters[currentItem].skins[index].unlocked = true;

                GuiManager.hardCoins -= characters[currentItem].skins[index].skinPrice;
                SetSkin();
                MsgManager.SendMsg("Congratulations! You have a new skin.");
                // The slot index is sent as the event's numeric value.
                AnalyticsManager.instance.SendEvent("Characters", "SkinUnlocked", characters[currentItem].itemName, index);


            }
            else
            {
                MsgManager.SendMsg("You don't have enough notes.");
            }
        }
        else //Coins
        {
            if (GuiManager.coins >= characters[currentItem].skins[index].skinPrice)
            {
                characters[currentItem].skins[index].unlocked = true;

                GuiManager.coins -= characters[currentItem].skins[index].skinPrice;
                SetSkin();
                MsgManager.SendMsg("Congratulations! You have a new skin.");
                AnalyticsManager.instance.SendEvent("Characters", "SkinUnlocked", characters[currentItem].itemName, index);

            }
            else
            {
                MsgManager.SendMsg("You don't have enough coins.");
            }
        }
    }

    

}
