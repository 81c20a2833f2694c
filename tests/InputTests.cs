/*
 * Drives GameInput with the mouse in the editor and with touches on Android, one frame per input.
 * It checks the touch phase, the touch count, the began and end positions and the distance from
 * the began point. It also checks positions scaled to the screen width and the black bands on a
 * device screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Phase = GameInput.GameTouchPhase;

public class InputTests
{
    public InputTests() { Engine.Reset(); }

    static void Mouse(float x, float y, bool held)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        Player.SetMouseButton(held);
        Player.Frame(0.1f);
    }

    static void Finger(float x, TouchPhase phase, params Touch[] others)
    {
        // Finger 0 at height 500 is the first touch; the other touches are added after it.
        Touch first = new Touch { fingerId = 0, position = new Vector2(x, 500f), phase = phase };
        Player.SetTouches(new[] { first }.Concat(others).ToArray());
        Player.Frame(0.1f);
    }

    [Fact]
    public void InTheEditorMouseButtonZeroDrivesTheTouchPhases()
    {
        new GameObject("AppManager").AddComponent<GameInput>();

        Mouse(100f, 100f, true);
        Assert.Equal(Phase.Began, GameInput.Phase);
        Assert.Equal(1, GameInput.TouchCount);
        Assert.Equal(new Vector2(100f, 100f), GameInput.BeganPosition);
        Mouse(100f, 100f, true);
        Assert.Equal(Phase.Stationary, GameInput.Phase);
        Mouse(100f, 400f, true);
        Assert.Equal(Phase.Moved, GameInput.Phase);
        // Distance is measured from the began point: 400 - 100 = 300.
        Assert.Equal(300f, GameInput.TouchDistance());
        Screen.width = 1280;
        // Positions scale by 640 / Screen.width: at 1280, (100, 400) gives (50, 200).
        Assert.Equal(new Vector2(50f, 200f), GameInput.TouchedPositionFixed);
        Mouse(100f, 400f, false);
        Assert.Equal(Phase.Ended, GameInput.Phase);
        Mouse(100f, 400f, false);
        Assert.Equal(Phase.None, GameInput.Phase);
        Assert.Equal(0, GameInput.TouchCount);

        Mouse(200f, 300f, true);
        Mouse(230f, 340f, true);
        Mouse(230f, 340f, false);
        Assert.Equal(new Vector2(230f, 340f), GameInput.EndPosition);
        Screen.width = 320;
        // At width 320 the factor is 2, so (230, 340) gives (460, 680).
        Assert.Equal(new Vector2(460f, 680f), GameInput.EndPositionFixed);
    }

    [Fact]
    public void OnADeviceTheFirstTouchDrivesThePhasesInsideTheBlackBands()
    {
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1440;
        Screen.height = 1920;
        new GameObject("AppManager").AddComponent<GameInput>();
        Player.Frame(0.1f);
        Assert.Equal(180f, GameInput.blackBandSize);

        Finger(100f, TouchPhase.Began);
        Assert.Equal(Phase.Began, GameInput.Phase);
        Assert.Equal(new Vector2(100f, 500f), GameInput.BeganPosition);
        // x 100 lies within the 180-wide band, so the touch is outside the screen area.
        Assert.False(GameInput.IsInScreen());
        Finger(720f, TouchPhase.Moved, new Touch { fingerId = 1, position = new Vector2(1300f, 500f), phase = TouchPhase.Began });
        Assert.Equal(Phase.Moved, GameInput.Phase);
        Assert.Equal(2, GameInput.TouchCount);
        // The second finger counts but does not drive the phase; the distance is 720 - 100 = 620
        // from the began point.
        Assert.Equal(620f, GameInput.TouchDistance());
        Assert.True(GameInput.IsInScreen());
        Finger(1300f, TouchPhase.Stationary);
        Assert.Equal(Phase.Stationary, GameInput.Phase);
        // x 1300 is outside the screen area as well.
        Assert.False(GameInput.IsInScreen());
        Finger(1300f, TouchPhase.Canceled);
        Assert.Equal(Phase.Canceled, GameInput.Phase);
        // A canceled touch gives a distance of 0.
        Assert.Equal(0f, GameInput.TouchDistance());
        Finger(990f, TouchPhase.Ended);
        Assert.Equal(Phase.Ended, GameInput.Phase);
        Assert.Equal(990f, GameInput.EndPosition.x);
        Player.SetTouches();
        Player.Frame(0.1f);
        Assert.Equal(Phase.None, GameInput.Phase);
    }
}
