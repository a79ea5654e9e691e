using UnityEngine;
using Xunit;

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
        Assert.Equal(1, UserPrefs.ClearedMissions);
    }
}
