/*
 * Holds the player's coins, hard coins, rank, energy and survival record as static properties
 * backed by SerializationManager, so each get reads storage and each set writes it. Most setters
 * then raise a change event that the UI setter components subscribe to. Some setters also report
 * achievements or scores to GameServicesManager. The items list is loaded from Resources on first
 * use and cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public static class GuiManager {

    public static EventHandler OnChangeCoins;
    public static EventHandler OnChangeHardCoins;
    public static EventHandler OnChangeRank;
    public static EventHandler OnChangeEnergy;
    /// <summary>
    /// A parameterless delegate, used for every change event here.
    /// </summary>
    public delegate void EventHandler();
    public delegate void EventHandlerInt(int i);
    
    public static void NotifyChangeCoins()
    {
        // The null check skips raising the event when nothing is subscribed.
        if (OnChangeCoins != null)
            OnChangeCoins();
    }
    public static void NotifyChangeHardCoins()
    {
        if (OnChangeHardCoins != null)
            OnChangeHardCoins();
    }
    public static void NotifyChangeRank()
    {
        if (OnChangeRank != null)
            OnChangeRank();
    }
    public static void NotifyChangeEnergy()
    {

        if (OnChangeEnergy != null)
            OnChangeEnergy();
    }



    public static int coins{
        set{
            // The value is saved before the event fires, so listeners read the new value through
            // the getter.
            SerializationManager.SaveFile("coins",value);
            if(value >= 50000)
            {
                GameServicesManager.instance.ReportAchievement("rich");
            }
            NotifyChangeCoins();
        }
        get{
            // A new save starts with 1000 coins.
            return SerializationManager.ReadFileInt("coins",1000);
        }
    }
    public static int hardCoins{
        set{
            SerializationManager.SaveFile("hardCoins",value);
            NotifyChangeHardCoins();
        }
        get{
            // A new save starts with 20 hard coins.
            return SerializationManager.ReadFileInt("hardCoins", 20);
        }
    }
    public static int rank{
        set{
            SerializationManager.SaveFile("rank",value);
            NotifyChangeRank();
        }
        get{
            return SerializationManager.ReadFileInt("rank",0);
        }
    }
    public static int energyMax = 10;
    public static int energy
    {
        set
        {
            // Values are clamped to energyMax from above only; for example, setting 12 with a
            // maximum of 10 stores 10.
            if(value >= energyMax)
            {
                value = energyMax;
            }
            SerializationManager.SaveFile("energy", value);
            // The tired achievement is reported each time energy is set to exactly zero.
            if(value == 0)
            {
                GameServicesManager.instance.ReportAchievement("tired");
            }
            NotifyChangeEnergy();
        }
        get
        {
            // Defaulting to energyMax gives a new player full energy.
            return SerializationManager.ReadFileInt("energy", energyMax);
        }
    }

    public static int survivalTotal{
        set{
            SerializationManager.SaveFile("survivalTotal",value);
            // More than four, that is five or more, earns king. Every set also submits the value
            // to the survival leaderboard.
            if(value > 4)
            {
                GameServicesManager.instance.ReportAchievement("king");
            }
            GameServicesManager.instance.SubmitScore("survival", value);
        }
        get{
            return SerializationManager.ReadFileInt ("survivalTotal",0);
        }
    }

    public static bool survivalOver{
        set{
            SerializationManager.SaveFile("survivalOver",value);
        }
        get{
            // Defaults to true when nothing has been saved.
            return SerializationManager.ReadFileBool("survivalOver",true);
        }
    }

    static List<OwnCharacterInfo> itemsR;
    public static List<OwnCharacterInfo> items{
        set{
            itemsR = value;
        }
        get{
            // First access loads every OwnCharacterInfo asset under Resources/Items. The setter
            // can replace the cached list.
            if(itemsR == null){
                itemsR = new List<OwnCharacterInfo>();
                OwnCharacterInfo[] characters = Resources.LoadAll<OwnCharacterInfo>("Items");
                for(int i=0; i<characters.Length;i++){
                    itemsR.Add(characters[i]);
                }
            }
            return itemsR;
        }

    }

    public static OwnCharacterInfo GetSelectedBoxer(){
        // Returns the first item marked selected, or null when no item is.
        OwnCharacterInfo currentBox = null;
        foreach(OwnCharacterInfo oci in items){
            if(oci.selected){
                currentBox = oci;
                break;
            }
        }
        return currentBox;
    }
}
