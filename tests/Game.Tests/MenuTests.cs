using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ChangeStateReachesSubMenusManagerWhichShowsTheHud()
    {
        GameObject hud = null;
        Make("Managers", null, typeof(GameManager), typeof(AdsManager), typeof(SubMenusManager), typeof(GAManager), typeof(TapdaqListener));
        Make("HUD", go => { hud = go; go.SetActive(false); });
        SubMenusManager.Instance.SetHud(hud);

        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);

        Assert.True(hud.activeSelf);
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetCurrentGameState());
    }
}
