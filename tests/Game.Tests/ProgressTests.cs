/*
 * Checks that progress survives a restart. One test writes UserPrefs fields, saves them, resets
 * the host and loads them back. The other earns cash and a level unlock through the menus with
 * MenuPlay's helpers, resets, and launches again to find them in the menu labels and lock sprites.
 */
using UnityEngine;
using Xunit;
using static MenuPlay;

public class ProgressTests : GameTest
{
    [Fact]
    public void UserPrefsSavedThroughPlayerPrefsAreReadBackAfterARestart()
    {
        UserPrefs.isSound = false;
        UserPrefs.currentLevel = 4;
        UserPrefs.unlockLevelsArrays[0] = 3;
        UserPrefs.modesUnlockArray[2] = true;
        UserPrefs.MarkMissionCleared(2);
        UserPrefs.Save();

        Host.Reset();
        UserPrefs.Load();

        Assert.False(UserPrefs.isSound);
        Assert.Equal(4, UserPrefs.currentLevel);
        Assert.Equal(3, UserPrefs.unlockLevelsArrays[0]);
        Assert.True(UserPrefs.modesUnlockArray[2]);
        Assert.True(UserPrefs.IsMissionCleared(2));
        // Only mission 2 was marked, so the count of cleared missions is 1.
        Assert.Equal(1, UserPrefs.ClearedMissions);
    }

    [Fact]
    public void CashAndUnlocksOfOneRunAreReadByTheNext()
    {
        Launch();
        Host.Step(); // the ad service has loaded a video
        Find<MainMenuEventListner>().Play();
        Level(2).OnClick();
        Find<UnlockModesEventListner>().OnClickWatchVideo();
        Host.Run(1); // and the next
        Level(1).OnClick();
        Find<VehicleMenuManager>().FreeCoins();
        // The 1600 is the cash after the video unlock and the free coins of this run.
        Assert.Equal(1600, Cash);

        Host.Reset(); // the next run: a new world, the prefs and the data file read back from the folder
        UserPrefs.unlockLevelsArrays[0] = 1;
        Launch();
        Assert.Equal("1600", Find<MainMenuEventListner>().coinsLabel.text);
        Find<MainMenuEventListner>().Play();
        Host.Step();
        Assert.False(Level(2).lockedSprite.activeSelf);
    }
}
