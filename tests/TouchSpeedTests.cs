/*
 * Drives a touch speed meter with a simulated mouse drag, one fixed step per 0.1-second frame, and
 * checks its averaged speed and velocity, the oldest position it keeps, its decay after release
 * and its scaling with screen dpi.
 */
using UnityEngine;
using Xunit;

public class TouchSpeedTests
{
    public TouchSpeedTests() { Engine.Reset(); }

    static TouchSpeedMeter Meter()
    {
        new GameObject("AppManager").AddComponent<GameInput>();
        return new GameObject("Meter").AddComponent<TouchSpeedMeter>();
    }

    static void Drag(float fromX, float stepX, int frames)
    {
        Player.SetMouseButton(true);
        for (int i = 0; i < frames; i++)
        {
            // Y is held at 300 so only x moves; a step of 10 every 0.1 s is 100 per second.
            Input.mousePosition = new Vector3(fromX + stepX * i, 300f, 0f);
            Player.Frame(0.1f);
        }
    }

    [Fact]
    public void TenFramesOfMovingTouchGiveTheAverageSpeedAndVelocity()
    {
        TouchSpeedMeter meter = Meter();

        Drag(100f, 10f, 12);
        Assert.Equal(100f, meter.AverageSpeed.x, 3);
        Assert.Equal(100f, meter.AverageVelocity.x, 3);
        Assert.Equal(0f, meter.AverageVelocity.y, 3);
        // Twelve samples run from 100 to 210; the oldest kept is 120, the third, which fits a
        // window of the last ten.
        Assert.Equal(new Vector2(120f, 300f), meter.OldestPosition());

        Player.SetMouseButton(false);
        Engine.Frames(3);
        Assert.InRange(meter.AverageSpeed.x, 1f, 99f);
    }

    [Fact]
    public void ALeftwardTouchHasNegativeVelocityAndATallScreenDoublesBoth()
    {
        Screen.dpi = Screen.height / 8.184f;
        TouchSpeedMeter meter = Meter();

        Drag(500f, -10f, 10);

        // Steps of -10 per 0.1 s are -100 per second, so the expected -200 comes from the dpi
        // setting, while speed is its magnitude.
        Assert.Equal(-200f, meter.AverageVelocity.x, 2);
        Assert.Equal(200f, meter.AverageSpeed.x, 2);
    }
}
