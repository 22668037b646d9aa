/*
 * Checks the splash, the main menu and the store by driving them with button-name commands. Stored
 * prefs outlast a second Game.Start, which stands in for a relaunch. Ad and billing results are
 * read from console output captured by Printed. Static switches set before navigation decide the
 * outcomes: Store.answerPaid makes purchases count, and the Google interstitial controls whether a
 * level click falls back to Chartboost.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTests
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterTwoSeconds()
    {
        // The menu appears between 1.9 and 2.1 seconds. Game.Command answers with "No active
        // object is named" for a name that is not there.
        Assert.DoesNotContain("MenuPanel", Run("wait 1.9"));
        Assert.Contains("MenuPanel", Run("wait 0.2"));
        Assert.Null(Find("Splash"));
        Assert.StartsWith("No active object is named", Game.Command("nothing"));
    }

    [Fact]
    public void MenuButtonsSwitchThePanels()
    {
        // ToMenu has already clicked "mplay", which removes the menu panel.
        ToMenu();
        Assert.Null(Find("MenuPanel"));
        Run("play");
        Assert.NotNull(Find("LevelSelectionPanel"));
        Assert.Null(Find("MainMenuPanel"));
        Assert.Null(Find("EnvironmentHospital"));
        // Both commands run in one call. Buy and equip stay hidden until a gun is picked.
        Run("levelback", "store");
        Assert.NotNull(Find("StoreGameObjects"));
        Assert.Null(Find("StorePanel/buy"));
        Assert.Null(Find("gunequip"));
        Run("storeback");
        Assert.Null(Find("StorePanel"));
        Assert.NotNull(Find("EnvironmentHospital"));
        Run("settings");
        Assert.NotNull(Find("SettingsPanel"));
        Assert.Null(Find("MainMenuPanel"));
        Run("settingsclose");
        Assert.Null(Find("SettingsPanel"));
        Assert.NotNull(Find("MainMenuPanel"));
    }

    [Fact]
    public void ExitShowsTheCachedInterstitialThenAsksAndQuits()
    {
        ToMenu();
        // In this sequence the interstitial shows on the first exit, not on the second and again
        // on the third, so it appears on every other exit.
        Assert.Contains("Chartboost: interstitial shown", Printed("exit"));
        Assert.NotNull(Find("ExitPanel"));
        Run("exitno");
        Assert.Null(Find("ExitPanel"));
        Assert.DoesNotContain("Chartboost", Printed("exit"));
        Assert.Contains("Chartboost: interstitial shown", Printed("exitno", "exit"));
        Run("exityes");
        // Clicking "exityes" sets Engine.quit instead of closing a real process.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SoundSwitchIsStoredAndSilencesTheClick()
    {
        ToMenu();
        // The click sound from "mplay" plays while sound is on.
        Assert.True(Get<AudioSource>("ButtonClick").isPlaying);
        // Pressing "soundon" stores 1 and hides that button. After a restart the click stays
        // silent and "soundoff" shows, and pressing it stores 0 and brings "soundon" back.
        Run("settings", "soundon");
        Assert.Equal(1, PlayerPrefs.GetInt(PP.soundPrefs));
        Assert.Null(Find("soundon"));
        // Game.Start without clearing prefs acts as a relaunch that keeps the stored settings.
        Game.Start();
        ToMenu();
        Run("settings");
        Assert.False(Get<AudioSource>("ButtonClick").isPlaying);
        Assert.NotNull(Find("soundoff"));
        Run("soundoff");
        Assert.Equal(0, PlayerPrefs.GetInt(PP.soundPrefs));
        Assert.NotNull(Find("soundon"));
    }

    [Fact]
    public void MusicSwitchMutesTheMenuAndHoldsAtTheNextStart()
    {
        ToMenu();
        // Pressing "musicon" stores 1 and mutes the menu music, and the mute still holds after a
        // restart.
        Run("settings", "musicon");
        Assert.Equal(1, PlayerPrefs.GetInt(PP.musicPrefs));
        Assert.True(Get<AudioSource>("MainMenu").mute);
        Game.Start();
        ToMenu();
        Assert.True(Get<AudioSource>("MainMenu").mute);
        Run("settings", "musicoff");
        Assert.Equal(0, PlayerPrefs.GetInt(PP.musicPrefs));
        Assert.False(Get<AudioSource>("MainMenu").mute);
    }

    [Fact]
    public void FinishedVideoPaysFiftyOnceAndASkippedOneNothing()
    {
        ToMenu();
        // One second after "freecash" the finished video pays 50, which is logged, stored and
        // shown.
        Assert.Contains("User rewarded 50 credits", Printed("freecash", "wait 1"));
        Assert.Equal(50, PlayerPrefs.GetInt(PP.CashPrefs));
        Assert.Equal("50", Get<Text>("Cash").text);
        // A Skipped result sent straight to the manager leaves the cash at 50.
        Find("UnityAdsManager").SendMessage("HandleShowResult", ShowResult.Skipped);
        Run("wait 0.1");
        Assert.Equal(50, PlayerPrefs.GetInt(PP.CashPrefs));
    }

    [Fact]
    public void OpenLevelClickShowsAnAdStoresTheLevelAndLoadsGameplay()
    {
        ToMenu();
        // Level 2 is locked on a fresh start, so clicking it keeps the selection panel open.
        Run("play", "Levels/2");
        Assert.NotNull(Find("Levels/2/Lock"));
        Assert.NotNull(Find("LevelSelectionPanel"));
        // Clicking level 1 shows the Google interstitial, stores 1 as the level to load and opens
        // gameplay.
        Assert.Contains("Google interstitial shown", Printed("Levels/1"));
        Assert.Equal(1, PlayerPrefs.GetInt(PP.LevelToLoadPrefs));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void WithoutAGoogleAdTheLevelClickFallsBackToChartboost()
    {
        ToMenu();
        // Swapping in an interstitial that never loaded makes the level click fall back to
        // Chartboost.
        GoogleMobileAdsManager.Instance.interstitial = new InterstitialAd("not loaded");
        Assert.Contains("Chartboost: interstitial shown", Printed("play", "Levels/1"));
    }

    [Fact]
    public void StoreSellsAGunForEnoughCashAndTheEquippedOneIsInHandInGameplay()
    {
        ToMenu();
        // Gun 2 is the MP5, shown locked at a price of 100.
        Run("store", "Guns/2");
        Assert.NotNull(Find("MP5"));
        Assert.NotNull(Find("MP5Properties"));
        Assert.NotNull(Find("GunLock"));
        Assert.Equal("100", Get<Text>("Price").text);
        Run("buy");
        // With no cash the purchase fails, and gun 2's unlock key, UnlockWeaponNo1, stays 0.
        Assert.Equal("Not Enough Cash", Get<Text>("Message").text);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockWeaponNo1"));
        PlayerPrefs.SetInt(PP.CashPrefs, 100);
        // With 100 cash the purchase succeeds and leaves 100 - 100 = 0.
        Run("buy");
        Assert.Equal("Successfully Purchased", Get<Text>("Message").text);
        Assert.Equal("0", Get<Text>("Cash").text);
        Run("Guns/1");
        Assert.Equal("50", Get<Text>("Price").text);
        Run("Guns/2");
        // An owned gun shows "Purchased" in place of a price and loses its lock.
        Assert.Equal("Purchased", Get<Text>("Price").text);
        Assert.Null(Find("GunLock"));
        Run("gunequip", "storeback", "play", "Levels/1");
        // The equipped gun becomes the weapon in hand once gameplay starts.
        Assert.Equal(2, PlayerWeapons.currentSelectedWeapon);
    }

    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        ToMenu();
        // While answerPaid is false, neither purchase sets ADSUNLOCK, and the unlocked level count
        // stays 1.
        Run("store", "noads", "unlocklevels");
        Assert.Equal(0, PlayerPrefs.GetInt("ADSUNLOCK"));
        Assert.Equal(1, PlayerPrefs.GetInt(PP.UnlockedLevelPrefs));
    }

    [Fact]
    public void PaidPurchasesEndTheAdsAndOpenEveryLevelAtTheNextStart()
    {
        // The flag must be set before buying. The purchases take effect only after the restart
        // below.
        Billing.Store.answerPaid = true;
        ToMenu();
        Run("store", "noads", "unlocklevels");
        Game.Start();
        ToMenu();
        // No exit, reward, menu or level click shows an ad after the no-ads purchase.
        Assert.DoesNotContain("shown", Printed("exit", "exitno", "freecash", "play"));
        // Every level button from 1 to LevelsCount is enabled, so the last one loads gameplay
        // without an interstitial.
        Assert.All(Enumerable.Range(1, Game.LevelsCount), i => Assert.True(Get<Button>("Levels/" + i).enabled));
        Assert.DoesNotContain("interstitial", Printed("Levels/" + Game.LevelsCount));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void UnityAdsManagerInitialisesAdsAndStaysOneAcrossScenes()
    {
        // The ad manager exists and has initialised Advertisement as soon as the game starts.
        var first = UnityAdsManager.Instance;
        Assert.True(Advertisement.isInitialized);
        ToGameplay();
        SceneManager.LoadScene("splash");
        Run("wait 0.1");
        // After a trip to gameplay and back to the splash, the same instance remains and there is
        // exactly one object each for the Unity and Google ad managers.
        Assert.Same(first, UnityAdsManager.Instance);
        Assert.Single(Engine.All(), g => g.name == "UnityAdsManager");
        Assert.Single(Engine.All(), g => g.name == "GoogleMobileAdsManager");
        Assert.Contains("video ad shown", Printed("UnityAdsManager ShowUnityVideoAd"));
    }

    [Fact]
    public void MenuWalkerMovesAtFiftyUnitsASecond()
    {
        ToMenu();
        var start = Find("Walker").transform.position;
        Run("wait 1");
        // One second moves the menu walker between 49 and 51 units.
        Assert.InRange(Vector3.Distance(start, Find("Walker").transform.position), 49, 51);
    }
}
