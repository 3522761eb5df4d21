/*
 * Drives two timed effects, FadeIn and TelbetorRotater, through EngineHost.Loop and reads their
 * values at chosen points of simulated time. Tests run one at a time because the engine's Time,
 * Input and Debug state is static and shared.
 */
using EngineHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests : SceneTest
{
    [Fact]
    public void FadeInFadesFromTransparentToItsTargetOverItsTime()
    {
        GameObject go = new GameObject("fade");
        // Built inactive so color, time and target are set before activation; the alpha of 0 right
        // after SetActive(true) shows the fade starts there.
        go.SetActive(false);
        go.AddComponent<SpriteRenderer>();
        FadeIn fade = go.AddComponent<FadeIn>();
        fade.color = new Color(1, 0, 0, 1);
        fade.time = 1f;
        fade.targetValue = 0.8f;

        go.SetActive(true);
        Assert.Equal(0f, go.GetComponent<SpriteRenderer>().color.a);
        Loop.Run(0.5f);
        float half = go.GetComponent<SpriteRenderer>().color.a;
        // Half of the 1 s fade should give about half of 0.8, so the band is 0.3 to 0.5.
        Assert.InRange(half, 0.3f, 0.5f);
        Loop.Run(0.6f);
        // With 1.1 s run in total the fade is done: alpha lands on 0.8 to three places, and red
        // keeps the 1 from fade.color.
        Assert.Equal(0.8f, go.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal(1f, go.GetComponent<SpriteRenderer>().color.r);
    }

    [Fact]
    public void TelbetorRotaterSwingsRightThenLeftAndRestartsOneChainWhenEnabledAgain()
    {
        GameObject go = new GameObject("rotater");
        go.AddComponent<TelbetorRotater>();
        Loop.Run(1.02f);
        // localEulerAngles wraps into 0 to 360, so the swing to -45 reads 315 and the swing back
        // reads 45.
        Assert.Equal(315f, go.transform.localEulerAngles.z, 0);
        Loop.Run(1f);
        Assert.Equal(45f, go.transform.localEulerAngles.z, 0);

        // Enabled again halfway through a swing: the old chain stops and one new chain starts.
        Loop.Run(0.5f);
        // Off and on halfway through a swing: 1.02 s later it must again read 315, then lie
        // between 322 and 332 midway, then reach 45.
        go.SetActive(false);
        go.SetActive(true);
        Loop.Run(1.02f);
        Assert.Equal(315f, go.transform.localEulerAngles.z, 0);
        Loop.Run(0.5f);
        Assert.InRange(go.transform.localEulerAngles.z, 322f, 332f);
        Loop.Run(0.5f);
        Assert.Equal(45f, go.transform.localEulerAngles.z, 0);
    }
}
