using UnityEngine;
using Xunit;

public class LevelTests
{
    static UIController UI => Game.Find<UIController>();

    [Fact]
    public void LevelStartsWithTheChosenVehicleAndPlaysTheTutorialOncePerRun()
    {
        Game.Reset();
        UIController.tut = true;
        GameManagerScript.CurrentCar_active = 1;
        Scenes.Load("1");
        GameManagerScript gm = Game.Find<GameManagerScript>();
        Assert.False(gm.Vehicles[0].activeSelf);
        Assert.True(gm.Vehicles[1].activeSelf);
        Assert.Same(gm.Vehicles[1].transform, gm.CarVirtualCamera.Follow);
        Assert.Same(gm.Vehicles[1].transform, gm.CompleteVirtualCamera.LookAt);
        Assert.Equal("Perform 3 Front or Back Flips to complete the level.", UI.summarytext.text);
        Assert.Equal("0/3", UI.TotalStuntsTex.text);
        Assert.Equal(0, Time.timeScale);

        UI.HintOk();
        Assert.False(UI.briefPanel.activeSelf);
        Assert.False(UI.levelStartPanel.activeSelf);
        Assert.True(UI.InGameUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.6f);
        Assert.True(UI.throttle.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(3);
        Assert.True(UI.airbrakes.activeSelf);
        Engine.Run(3);
        Assert.True(UI.tilt.activeSelf);
        Engine.Run(3);
        Assert.False(UI.TutorialPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Scenes.Load("1");
        UI.HintOk();
        Engine.Run(1);
        Assert.False(UI.TutorialPanel.activeSelf);
    }
}
