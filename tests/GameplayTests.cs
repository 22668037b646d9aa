/*
 * Checks the gameplay scene by starting every test in level 1 and then advancing time with "wait"
 * commands. Tests call scene objects by name and read their UI, animation, audio and transform
 * components. Where a value is set at scene start, such as a pref or the selected gun, the test
 * changes it and reloads the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTests
{
    public GameplayTests() => ToGameplay();

    string BriefingText => Get<Text>("BriefingText").text;

    [Fact]
    public void BriefingTypesAtTwentyCharactersASecondThenFadesAndClears()
    {
        // At twenty characters a second, 0.5 s types 10 characters, which gives "First Pick". By
        // 1.6 s all 31 characters of the message are shown.
        Run("Briefing StartTyping 10001", "wait 0.5");
        Assert.Equal("First Pick", BriefingText);
        Run("wait 1.1");
        Assert.Equal("First Pick All Weapons on table", BriefingText);
        // The fade starts only between 1.6 and 2.6 seconds. The background is destroyed by 4.6
        // seconds.
        Assert.False(Get<Animation>("BriefingBackground").isPlaying);
        Run("wait 1");
        Assert.True(Get<Animation>("BriefingBackground").isPlaying);
        Run("wait 2");
        Assert.Null(Find("BriefingBackground"));
    }

    [Fact]
    public void NewMessageCutsOffTheOneTyping()
    {
        // The second message restarts the typing, so 0.5 s into it shows its first 10 characters,
        // "Aim and fi".
        Run("Briefing StartTyping 10001", "wait 0.5", "Briefing StartTyping 10002", "wait 0.5");
        Assert.Equal("Aim and fi", BriefingText);
    }

    [Fact]
    public void UnknownMessageFadesAnEmptyPanelAndDoorMessagesStartTheirAnimators()
    {
        // An unknown id types nothing and still fades the panel after 1.1 s.
        Run("Briefing StartTyping 5", "wait 1.1");
        Assert.Equal("", BriefingText);
        Assert.True(Get<Animation>("BriefingBackground").isPlaying);
        // Id 1600099 enables only the D1 animator, and id 1700099 then enables ED.
        Run("Briefing StartTyping 1600099");
        Assert.True(Get<Animator>("D1").enabled);
        Assert.False(Get<Animator>("ED").enabled);
        Run("Briefing StartTyping 1700099");
        Assert.True(Get<Animator>("ED").enabled);
    }

    [Fact]
    public void SoundOffSilencesTheBriefingAndMutesSManager()
    {
        Assert.False(Get<AudioSource>("SManager").mute);
        // A sound pref of 1 mutes the audio, and it is read when the scene loads, so the test
        // reloads gameplay.
        PlayerPrefs.SetInt(PP.soundPrefs, 1);
        ReloadGameplay();
        Assert.True(Get<AudioSource>("SManager").mute);
        Run("Briefing StartTyping 10001");
        Assert.True(Get<AudioSource>("Briefing").mute);
    }

    [Fact]
    public void HeadShotTextHidesSecondsToHideAfterTheLatestShot()
    {
        // The second show restarts the timer. The text is still there 1.2 s after it and gone by
        // 1.6 s, so the hide delay falls between those two values.
        Run("HeadShot showHeadShotText", "wait 1", "HeadShot showHeadShotText", "wait 1.2");
        Assert.NotNull(Find("HeadShotText"));
        Run("wait 0.4");
        Assert.Null(Find("HeadShotText"));
    }

    [Fact]
    public void CrosshairIsRedOnFleshOrFPAndWhiteOnAnythingElse()
    {
        // While the player walks, the crosshair turns from white at 0.8 s to red at 1.0 s, and it
        // is white again at 3 s.
        Run("wait 0.8");
        Assert.Equal(Color.white, Get<GUITexture>("Crosshair(Clone)").color);
        Run("wait 0.2");
        Assert.Equal(Color.red, Get<GUITexture>("Crosshair(Clone)").color);
        Assert.Equal(Color.red, Get<Image>("AimImage").color);
        Run("wait 2");
        Assert.Equal(Color.white, Get<GUITexture>("Crosshair(Clone)").color);
        // Renaming the object in view to "FP" is enough to turn the crosshair red.
        Find("Wall").name = "FP";
        Run("wait 0.1");
        Assert.Equal(Color.red, Get<GUITexture>("Crosshair(Clone)").color);
    }

    [Fact]
    public void AimImageShowsOnlyForWeaponsTwoToEight()
    {
        // The default gun 1 hides the aim image, gun 8 shows it and gun 9 hides it again.
        Assert.False(Get<Image>("AimImage").enabled);
        mainmenucontroller.finalSelectedGun = 8;
        ReloadGameplay();
        Assert.True(Get<Image>("AimImage").enabled);
        mainmenucontroller.finalSelectedGun = 9;
        ReloadGameplay();
        Assert.False(Get<Image>("AimImage").enabled);
    }

    [Fact]
    public void PlayerWalksThePathAtFourUnitsASecondAndStopsAtTheEnd()
    {
        Run("wait 1");
        // At four units a second, one second moves the player a z distance between 3.8 and 4.0.
        Assert.InRange(Find("Player").transform.position.z, 3.8f, 4.0f);
        Run("wait 10");
        var end = Find("Player").transform.position;
        // After 11 s the player is within one unit of P3, and a further second leaves it where it
        // stopped.
        Assert.True(Vector3.Distance(end, Find("P3").transform.position) < 1);
        Run("wait 1");
        Assert.Equal(end, Find("Player").transform.position);
    }

    [Fact]
    public void LoopingPlayerStartsThePathAgain()
    {
        // The flag is set on the live component, so the change takes effect without a reload.
        Get<PlayerPath>("Player").moveInLoop = true;
        Run("wait 7");
        Assert.InRange(Find("Player").transform.position.x, 0, 6);
    }

    [Fact]
    public void PathGizmosDrawAClosedLoop()
    {
        // Splitting on '\n' leaves a trailing '\r' on some platforms, which is why TrimEnd is
        // used. The fourth segment closes the loop from the last point (8,0,0) back to the first.
        var lines = Printed("Path OnDrawGizmos").Split('\n').Where(l => l.StartsWith("Gizmo")).ToArray();
        Assert.Equal(4, lines.Length);
        Assert.Equal("Gizmo line (8.0, 0.0, 0.0) to (0.0, 0.0, 0.0)", lines[3].TrimEnd());
    }
}
