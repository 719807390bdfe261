/*
 * Menu button handlers that start a level. Each click first plays a sound through the BGSound on
 * an object named "forSound", if one exists. The three route buttons open a route only when the
 * map's stored unlock value is at least that route's number. On success they save the map and
 * route to PlayerPrefs, hide the banner ad and load the "Loading" scene. Free mode does the same
 * but skips the unlock check. MapNo is set per button instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseMap : MonoBehaviour {



    public int MapNo;


   
    public void ClickSound()
    {
        GameObject MakeSound;
        MakeSound = GameObject.Find("forSound");
        if (MakeSound)
        {
            MakeSound.GetComponent<BGSound>().BTEffect();
        }
    }

    public void Level1Click()
    {
        ClickSound();

        // A missing unlock key reads as 0, so nothing loads and the click only plays its sound.
        // With a stored value of 2, the route 1 and route 2 buttons load and the route 3 button
        // does not.
        if ( PlayerPrefs.GetInt("Map" + MapNo + "RouteUnlock") >= 1)
        {
            PlayerPrefs.SetInt("Map", MapNo);
            PlayerPrefs.SetInt("Map" + MapNo + "Route", 1);

            PlayerPrefs.SetInt("Scene", 1);


            Hide_Ad();

            SceneManager.LoadScene("Loading");
        }
       
    }

    public void Level2Click()
    {
        ClickSound();

        if (PlayerPrefs.GetInt("Map" + MapNo + "RouteUnlock") >= 2)
        {
            PlayerPrefs.SetInt("Map", MapNo);
            PlayerPrefs.SetInt("Map" + MapNo + "Route", 2);

            PlayerPrefs.SetInt("Scene", 1); 

            Hide_Ad();


            SceneManager.LoadScene("Loading");
        }
        
    }

    public void Level3Click()
    {
        ClickSound();

        if (PlayerPrefs.GetInt("Map" + MapNo + "RouteUnlock") >= 3)
        {
            PlayerPrefs.SetInt("Map", MapNo);
            PlayerPrefs.SetInt("Map" + MapNo + "Route", 3);

            PlayerPrefs.SetInt("Scene", 1);

            Hide_Ad();


            SceneManager.LoadScene("Loading");
        }
        
    }

    /// <summary>
    /// Free mode stores the map and the scene and does not check unlocks.
    /// </summary>
    public void FreeModeMapClick()
    {
        ClickSound();

      PlayerPrefs.SetInt("Map", MapNo);

        PlayerPrefs.SetInt("Scene", 1);

        Hide_Ad();

        SceneManager.LoadScene("Loading");
    }

    public void Hide_Ad()
    {
        // Does nothing when no object named "Add" is in the scene.
        GameObject BanerAdObj;
        BanerAdObj = GameObject.Find("Add");
        if (BanerAdObj)
        {
            GoogleMobileAdsDemoScript BanerAd = BanerAdObj.GetComponent<GoogleMobileAdsDemoScript>();
            BanerAd.HideBannerAds();
        }
    }




}
