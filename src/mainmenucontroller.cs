/*
 * Runs the main menu: panel switching, sound and music toggles, level selection, the gun store and
 * cash from video ads. Progress is kept in PlayerPrefs: cash, unlocked level count, one unlock
 * flag per gun, the sound and music flags, and "ADSUNLOCK". selectedGun and finalSelectedGun are
 * static, so the chosen gun outlives the scene change to "gameplay". Buttons call
 * MainMenuButtonClick, levelsButtonClick or storeGunsButtonClick with themselves as the argument.
 * Each method acts on the button's GameObject name, so renaming a button changes what it does.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainmenucontroller : MonoBehaviour
{
    /// <summary>
    /// Holds the 1-based number of the gun last viewed in the store; buyButtonClick acts on it.
    /// </summary>
    public static int selectedGun = 1;
    /// <summary>
    /// Holds the equipped gun, which only the "gunequip" button changes.
    /// </summary>
    public static int finalSelectedGun = 1;
    public GameObject menuPanel;
    public GameObject mainMenuPanel;
    public GameObject settingsPanel;
    public GameObject storePanel;
    public GameObject storeGameObjects;
    public GameObject levelSeletionPanel;
    public GameObject exitPanel;
    public GameObject buttonClickGameObject;
    public GameObject enviornmentHospitalGameObject;
    public GameObject[] guns;
    public GameObject[] gunsproperties;
    /// <summary>
    /// Prices are indexed by gun number minus 1, in parallel with guns and gunsproperties.
    /// </summary>
    public int[] gunPrices;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject lockGameObject;
    public GameObject buyButtonGameObject;
    public GameObject equippButtonGameObject;
    public Text cashText;
    public GameObject notEnoughCashText;
    public Sprite unlockedLevelSprite;
    public GameObject levelsGameObject;
    public Button[] levelsButtons;
    public Text priceText;

    private void Start()
    {
        // Logs unlock flags 0 to 12; a missing key reads as 0.
        for (int i = 0; i < 13; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("UnlockWeaponNo" + i));
        }
        levelsUnlockingSystem();
        updatingCash();
        musicInitialize();
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    // BUTTON CLICK SOUND
    void playbuttonClickSound()
    {
        // A soundPrefs value of 0 means sound on. GetInt returns 0 for a missing key, so a fresh
        // install starts with sound on.
        if (PlayerPrefs.GetInt(PP.soundPrefs) == 0)
        {
            buttonClickGameObject.GetComponent<AudioSource>().Play();
        }
    }

    //UPDATING CASH
    void updatingCash()
    {
        cashText.text = PlayerPrefs.GetInt(PP.CashPrefs).ToString();
    }

    void musicInitialize()
    {
        if (PlayerPrefs.GetInt(PP.soundPrefs) == 0)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        if (PlayerPrefs.GetInt(PP.musicPrefs) == 0)
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
        else
        {
            // Music off mutes this object's AudioSource. With music on, the source is left as the
            // scene set it.
            gameObject.GetComponent<AudioSource>().mute = true;
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }
    }

    void Update()
    {
        if (UnityAdsManager.Instance.isVideoWatched)
        {
            // The flag is cleared before cash is added, so each finished video pays once. Example:
            // cash 120 becomes 170.
            UnityAdsManager.Instance.isVideoWatched = false;
            PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) + 50);
            updatingCash();
        }
    }

    void levelsUnlockingSystem()
    {
        // A missing or zero count is raised to 1, so the first level is always playable.
        if (PlayerPrefs.GetInt(PP.UnlockedLevelPrefs) == 0)
        {
            PlayerPrefs.SetInt(PP.UnlockedLevelPrefs, 1);
        }
        // GetComponentsInChildren returns buttons in hierarchy order and skips inactive ones by
        // default, so button i must stand for level i+1.
        levelsButtons = levelsGameObject.gameObject.GetComponentsInChildren<Button>();
        // Example: a stored count of 3 unlocks buttons 0 to 2 and labels them "1", "2" and "3".
        // The count must not exceed the number of buttons.
        for (int i = 0; i < PlayerPrefs.GetInt(PP.UnlockedLevelPrefs); i++)
        {
            levelsButtons[i].gameObject.GetComponent<Button>().enabled = true;
            levelsButtons[i].gameObject.transform.Find("Text").gameObject.SetActive(true);
            levelsButtons[i].gameObject.transform.Find("Lock").gameObject.SetActive(false);
            levelsButtons[i].gameObject.transform.Find("Text").gameObject.GetComponent<Text>().text = (i + 1).ToString();
            levelsButtons[i].gameObject.GetComponent<Image>().sprite = unlockedLevelSprite;
        }
    }

    public void MainMenuButtonClick(Button B)
    {
        playbuttonClickSound();
        switch (B.name)
        {
            case "mplay":
                menuPanel.SetActive(false);
                mainMenuPanel.SetActive(true);
                break;
            case "exit":

                // An "ADSUNLOCK" value of 0 means ads are still on. If no interstitial is cached,
                // one is requested for next time. The exit panel opens either way.
                if (PlayerPrefs.GetInt("ADSUNLOCK").Equals(0))
                {
                    if (Chartboost.hasInterstitial(CBLocation.Default))
                    {
                        Chartboost.showInterstitial(CBLocation.Default);
                    }
                    else
                    {
                        Chartboost.cacheInterstitial(CBLocation.Default);
                    }
                }

                exitPanel.SetActive(true);
                break;

            case "exityes":
                Application.Quit();
                break;

            case "exitno":
                exitPanel.SetActive(false);
                break;
            case "play":
                enviornmentHospitalGameObject.SetActive(false);
                levelSeletionPanel.SetActive(true);
                mainMenuPanel.SetActive(false);
                break;

            case "store":
                enviornmentHospitalGameObject.SetActive(false);
                storePanel.SetActive(true);
                mainMenuPanel.SetActive(false);
                storeGameObjects.SetActive(true);
                equippButtonGameObject.SetActive(false);
                buyButtonGameObject.SetActive(false);
                break;
            case "settings":

                mainMenuPanel.SetActive(false);
                settingsPanel.SetActive(true);
                break;

            case "moregames":
                break;

            case "freecash":
                //get free cash by watching the video
                if (PlayerPrefs.GetInt("ADSUNLOCK").Equals(0))
                {
                    UnityAdsManager.Instance.ShowUnityRewardedVideoAd();
                }
                break;
            case "soundon":
                // The "soundon" button turns sound off: it stores 1 and swaps to the soundOff
                // icon, and "soundoff" does the reverse. The music buttons follow the same pattern
                // and also mute or unmute this object's AudioSource.
                PlayerPrefs.SetInt(PP.soundPrefs, 1);
                soundOn.SetActive(false);
                soundOff.SetActive(true);
                break;
            case "soundoff":
                PlayerPrefs.SetInt(PP.soundPrefs, 0);
                soundOn.SetActive(true);
                soundOff.SetActive(false);
                break;
            case "musicon":
                PlayerPrefs.SetInt(PP.musicPrefs, 1);
                musicOn.SetActive(false);
                musicOff.SetActive(true);
                gameObject.GetComponent<AudioSource>().mute = true;
                break;

            case "musicoff":
                PlayerPrefs.SetInt(PP.musicPrefs, 0);
                musicOn.SetActive(true);
                musicOff.SetActive(false);
                gameObject.GetComponent<AudioSource>().mute = false;
                break;
            case "settingsclose":
                mainMenuPanel.SetActive(true);
                settingsPanel.SetActive(false);
                break;

            case "levelback":

                enviornmentHospitalGameObject.SetActive(true);
                mainMenuPanel.SetActive(true);
                levelSeletionPanel.SetActive(false);
                break;

            case "storeback":
                enviornmentHospitalGameObject.SetActive(true);
                mainMenuPanel.SetActive(true);
                storePanel.SetActive(false);
                storeGameObjects.SetActive(false);
                break;
            case "gunequip":
                // Equips whatever gun was last viewed. The equip button is made visible only for
                // purchased guns, in storeGunsButtonClick and buyButtonClick.
                finalSelectedGun = selectedGun;
                break;
        }
    }

    public void levelsButtonClick(Button B)
    {
        if (PlayerPrefs.GetInt("ADSUNLOCK").Equals(0))
        {
            // The Google interstitial is tried first and Chartboost second. When neither is ready,
            // a Chartboost ad is cached instead of shown.
            if (GoogleMobileAdsManager.Instance.interstitial.IsLoaded())
            {
                GoogleMobileAdsManager.Instance.ShowInterstitial();
            }
            else if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }
            else
            {
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }

        playbuttonClickSound();
        // The button's name must be the level number: "4" stores 4. A name that is not a number
        // makes Convert.ToInt32 throw before the scene loads.
        PlayerPrefs.SetInt(PP.LevelToLoadPrefs, Convert.ToInt32(B.name));
        SceneManager.LoadScene("gameplay");
    }

    // store section below

    void settinggunsPropertiesandGunModel()
    { // disabling all 
        // Hides every model and property panel, so only the one enabled next is visible.
        foreach (GameObject g in guns)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in gunsproperties)
        {
            g.SetActive(false);
        }
    }

    public void storeGunsButtonClick(Button B)
    {
        Debug.Log(B.name);
        playbuttonClickSound();
        settinggunsPropertiesandGunModel();
        // enabling the selected gun model and its properties
        int gunno = Convert.ToInt32(B.name);
        Debug.Log(gunno);
        guns[gunno - 1].SetActive(true);
        gunsproperties[gunno - 1].SetActive(true);
        selectedGun = gunno;

        // A value of 0, also returned for a missing key, means locked, so the lock, buy button and
        // price are shown.
        if (PlayerPrefs.GetInt("UnlockWeaponNo" + (gunno - 1)).Equals(0))
        {
            lockGameObject.SetActive(true);
            buyButtonGameObject.SetActive(true);
            equippButtonGameObject.SetActive(false);
            priceText.text = gunPrices[gunno - 1].ToString();
        }
        else
        {
            priceText.text = "Purchased";
            buyButtonGameObject.SetActive(false);
            equippButtonGameObject.SetActive(true);
            lockGameObject.SetActive(false);
        }
    }

    public void buyButtonClick()
    {
        playbuttonClickSound();

        // Example: cash 500 and price 300 leaves 200 and sets the gun's unlock flag to 1. Cash of
        // 299 only shows "Not Enough Cash".
        if (PlayerPrefs.GetInt(PP.CashPrefs) >= gunPrices[selectedGun - 1])
        {
            PlayerPrefs.SetInt(PP.CashPrefs, PlayerPrefs.GetInt(PP.CashPrefs) - gunPrices[selectedGun - 1]);
            PlayerPrefs.SetInt("UnlockWeaponNo" + (selectedGun - 1), 1);
            buyButtonGameObject.SetActive(false);
            lockGameObject.SetActive(false);
            equippButtonGameObject.SetActive(true);
            // The same text object reports both success and failure.
            notEnoughCashText.SetActive(true);
            notEnoughCashText.gameObject.GetComponent<Text>().text = "Successfully Purchased";
            priceText.text = "Purchased";
        }
        else
        {
            notEnoughCashText.SetActive(true);
            notEnoughCashText.gameObject.GetComponent<Text>().text = "Not Enough Cash";
        }
        // The shown cash is refreshed in both branches.
        updatingCash();
    }

    // Upgrades Section Below
    public void _NoAdsButton()
    {
        // The purchase itself is handled by IAPManager; this method only passes the click on.
        IAPManager.Instance.PurchaseRemoveADS();
    }

    public void _UnlockLevelsButton()
    {
        IAPManager.Instance.PurchaseUnlockLevels();
    }
}
