using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop data of one fighter, one asset per fighter in Resources/Items, ordered as
/// UFE.config.characters. What the player unlocks and selects is saved under the item's name; the
/// asset's fields give the state of a new player.
/// </summary>
public class OwnCharacterInfo : ScriptableObject
{
    // None is unlocked by watching a rewarded video.
    public enum UnlockMethod { None, SoftCoins, HardCoins, ComingSoon };

    public string itemName;
    public bool unlockedAtStart;
    public UnlockMethod unlockMethod;
    public int price;
    public List<Skin> skins = new List<Skin>();

    public bool unlocked
    {
        set
        {
            SerializationManager.SaveFile(itemName + "Unlocked", value);
        }
        get
        {
            return SerializationManager.ReadFileBool(itemName + "Unlocked", unlockedAtStart);
        }
    }

    public bool selected
    {
        set
        {
            SerializationManager.SaveFile(itemName + "Selected", value);
        }
        get
        {
            return SerializationManager.ReadFileBool(itemName + "Selected", false);
        }
    }

    /// <summary>
    /// Makes this item the one selected among GuiManager.items.
    /// </summary>
    public void SelectItem()
    {
        foreach (OwnCharacterInfo item in GuiManager.items)
        {
            item.selected = item == this;
        }
    }

    [Serializable]
    public class Skin
    {
        // The key its unlock is saved under.
        public string id;
        public bool unlockedAtStart;
        public int skinPrice;
        public Sprite skinRender;

        public bool unlocked
        {
            set
            {
                SerializationManager.SaveFile(id + "Unlocked", value);
            }
            get
            {
                return SerializationManager.ReadFileBool(id + "Unlocked", unlockedAtStart);
            }
        }
    }
}
