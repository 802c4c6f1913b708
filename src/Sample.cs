/*
 * On start, loads saved player data, logs its ad flag and undo tokens, adds one token and saves,
 * then subscribes to the purchaser's remove-ads event.
 */
using UnityEngine;

public class Sample : MonoBehaviour
{
    public GarnoroPuchaser purchaser;

    private void Start ()
    {
        GarnoroSaveLoad.Load();
        if(GarnoroSaveLoad.player.showAds)
        {
            Debug.Log("GarnoroSaveLoad.player.showAds: yes");
        }
        else
        {
            Debug.Log("GarnoroSaveLoad.Player.showAds: no");
        }
        
        Debug.Log("GarnoroSaveLoad.player.undoTokens: " + GarnoroSaveLoad.player.undoTokens);
        // With no save file, the first run logs 3 and stores 4, and each later run logs the count
        // the previous run stored.
        GarnoroSaveLoad.player.undoTokens++;
        GarnoroSaveLoad.Save();

        purchaser.RemoveAdsEventHandler += RemoveAds;
    }

    private void RemoveAds(object sender, System.EventArgs e)
    {
        Debug.Log("player paid to remove ads");
    }
    
}
