using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The iTween editor samples on an object of their own: it moves and turns, and pingPong brings it back.</summary>
public class ITweenSampleTests
{
    [Fact]
    public void TheSamplesMoveAndTurnTheirObjectAndPingPongBringsItBack()
    {
        GameObject moved = new GameObject("MoveSample");
        moved.AddComponent<MoveSample>();
        GameObject turned = new GameObject("RotateSample");
        turned.AddComponent<RotateSample>();

        // After 1.1 s the move has nearly reached x 2.
        Frames(0.1f + 1f);
        Assert.InRange(moved.transform.position.x, 1.9f, 2f);
        Frames(0.3f);
        // At this point the turn is close to 90 degrees. The ranges leave room for the fixed frame
        // step.
        Assert.InRange(Vector3.Angle(Vector3.up, turned.transform.rotation * Vector3.up), 86f, 90f);

        // pingPong brings the object back toward 0 and the turn back toward 0 degrees.
        Frames(0.7f);
        Assert.InRange(moved.transform.position.x, 0f, 0.1f);
        Frames(0.3f);
        Assert.InRange(Vector3.Angle(Vector3.up, turned.transform.rotation * Vector3.up), 0f, 4f);
    }

    /// <summary>Frames for that much game time; a tween added at a frame's start moves from the next frame.</summary>
    private static void Frames(float seconds)
    {
        // The 0.001 keeps float rounding in the sum from adding an extra frame.
        for (float t = 0f; t < seconds - 0.001f; t += Engine.FrameStep)
        {
            Engine.Frame();
        }
    }
}
