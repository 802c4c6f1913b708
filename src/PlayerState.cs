/*
 * Holds the player's progress and sound setting in one static instance. The instance is loaded
 * from PlayerPrefs when the class is first used and written back by Save.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerState
{
    public static PlayerState Value;

    public bool showAds = true;
    public int undoTokens = 3;
    public int finishedLevel;
    public int currentLevel = 1;
    public bool mute = true;

    public PlayerState ()
    {

    }

    static PlayerState ()
    {
        Load();
    }

    public static void Load ()
    {
        Value = new PlayerState();
        // Only finished, current and mute are persisted; showAds and undoTokens return to their
        // defaults on every load.
        Value.finishedLevel = PlayerPrefs.GetInt("finished", 0);
        Value.currentLevel = PlayerPrefs.GetInt("current", 1);
        Value.mute = PlayerPrefs.GetInt("mute",1) != 0;
    }

    public static void Save ()
    {
        PlayerPrefs.SetInt("finished", Value.finishedLevel);
        PlayerPrefs.SetInt("current", Value.currentLevel);
        PlayerPrefs.SetInt("mute", Value.mute ? 1 : 0);
    }
}
