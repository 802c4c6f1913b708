/*
 * Keeps one shared Player in a static field and stores it as JSON in a file under Unity's
 * persistent data path. Load replaces it only when that file exists and parses, so otherwise the
 * constructor defaults stay: ads shown and three undo tokens.
 */
using System.IO;
using UnityEngine;

public static class GarnoroSaveLoad
{
    public static Player player = new Player();

    public static void Save()
    {
        string json = JsonUtility.ToJson(player);
        File.WriteAllText(Application.persistentDataPath + "/1010.da", json);
    }

    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/1010.da"))
        {
            try
            {
                Player loaded = JsonUtility.FromJson<Player>(File.ReadAllText(Application.persistentDataPath + "/1010.da"));
                // A null parse result leaves the existing player in place instead of clearing it.
                if (loaded != null)
                {
                    player = loaded;
                }
            }
            catch (System.ArgumentException)
            {
                // A save file in an unreadable format leaves the current player data in place.
            }
        }
    }
}

[System.Serializable]
public class Player
{
    public bool showAds;
    public int undoTokens;


    public Player()
    {
        showAds = true;
        undoTokens = 3;
    }
}
