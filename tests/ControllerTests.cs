using GARMERO.Utility;
using Xunit;

// The state stack that pause (time scale by permission level), input and walking rest on.
public class ControllerTests
{
    private static Controller<ControllerState> NewInputController() =>
        new Controller<ControllerState>(ControllerState.Normal,
            SetStateStrategy<ControllerState>.SetNormalStateStrategy,
            GetStateStrategy<ControllerState>.HighestGetState<ControllerState>,
            GetLevelStrategy<ControllerState>.HighestGetLevel);

    [Fact]
    public void StateSetAtALevelWinsOverTheDefaultUntilRemoved()
    {
        var controller = NewInputController();
        Assert.Equal(ControllerState.Normal, controller.GetState());

        controller.SetStateUseStrategy(ControllerState.Disable, 2);
        Assert.Equal(ControllerState.Invalid, controller.GetState());
        Assert.Equal(2, controller.GetLevel());

        controller.RemoveData(2);
        Assert.Equal(ControllerState.Normal, controller.GetState());
        Assert.Equal(int.MinValue, controller.GetLevel());
    }

    [Fact]
    public void TheHighestLevelWinsWhateverOrderTheLevelsWereSetIn()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Disable, 1);
        controller.SetStateUseStrategy(ControllerState.JustStick, 3);
        controller.SetStateUseStrategy(ControllerState.Other, 2);
        Assert.Equal(ControllerState.JustStick, controller.GetState());
        Assert.Equal(3, controller.GetLevel());
    }

    [Fact]
    public void SettingALevelBackToTheDefaultReleasesIt()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Close, 2);
        controller.SetStateUseStrategy(ControllerState.Enable, 2);
        Assert.Equal(ControllerState.Normal, controller.GetState());
    }

    [Fact]
    public void ResetPutsEveryLevelBackToTheDefault()
    {
        var controller = NewInputController();
        controller.SetStateUseStrategy(ControllerState.Invalid, 1);
        controller.SetStateUseStrategy(ControllerState.JustStick, 3);
        controller.Reset();
        Assert.Equal(ControllerState.Normal, controller.GetState());
        Assert.Null(controller.Find((level, state) => state != ControllerState.Normal));
    }
}
