/*
 * xUnit tests that rebuild the example scene, start a NormalRunSceneComponent with OnInit, and
 * drive it with clicks, touches and simulated time. They check which objects are shown, which
 * valves are clickable, and where the first valve has turned and moved. Time advances in 0.1 s
 * frames, so paired waits pin a step to one exact frame.
 */
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using Xunit;

public class SceneTests
{
    private readonly NormalRunSceneComponent scene = new();

    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets a freshly built scene and a new
    /// scene component.
    /// </summary>
    public SceneTests()
    {
        Program.BuildScene();
        scene.StartComponent();
        scene.SendEvent("OnInit");
    }

    private bool Shown(string name) => scene.GetEntity<Transform>(name).gameObject.activeSelf;

    private bool Clickable(string name) => scene.GetEntity<BoxCollider>(name).enabled;

    private void Click(string name) => scene.GetEntity<Interactable>(name).OnClick.Invoke();

    [Fact]
    public void StartShowsTheCutAwayAndMakesTheFirstValveClickable()
    {
        Assert.True(!Shown("TypeOfModelA") && !Shown("TypeOfModelATarget") && Shown("FTSHRQ_poumian") && Shown("hrq_tian"));
        Assert.True(Clickable("hrq_fm_pj_4") && !Clickable("hrq_fm_pj_1"));
    }

    [Fact]
    public void ClickOnTheFirstValveTurnsItAndRunsItsSteps()
    {
        Click("hrq_fm_pj_1");
        Click("hrq_fm_pj_4");
        Program.Wait(scene, 2);
        Transform valve = scene.GetEntity<Transform>("hrq_fm_pj_4");
        Assert.Equal(-720, valve.localEulerAngles.z, 3);
        Assert.Equal(0.839f, valve.localPosition.z, 3);
        Assert.True(!Shown("hrq_fam01") && Shown("hrq_fam02") && Shown("tx1"));
        Click("hrq_fm_pj_4");
        // Waiting 0.9 s and then 0.1 s straddles one frame: tx3 must still be hidden after nine
        // frames and shown after the tenth.
        Program.Wait(scene, 0.9f);
        Assert.False(Shown("tx3"));
        Program.Wait(scene, 0.1f);
        Assert.True(Shown("tx3"));
        Program.Wait(scene, 13);
        Assert.True(Clickable("hrq_fm_pj_1"));
    }

    [Fact]
    public void TouchOnTheSecondValveRunsItsStepsToTheLast()
    {
        Click("hrq_fm_pj_4");
        Program.Wait(scene, 16);
        scene.GetEntity<Interactable>("hrq_fm_pj_1").InteractableEvents[0].Receiver.OnTouchStart.Invoke();
        // Waiting 18.7 s runs 187 frames, so tx12 must first appear on frame 188 after the touch.
        Program.Wait(scene, 18.7f);
        Assert.False(Shown("tx12"));
        Program.Wait(scene, 0.1f);
        Assert.True(Shown("tx12") && !Shown("hrq_fam02"));
    }

    [Fact]
    public void EndPutsBackWhatTheSceneChangedAndDropsPendingSteps()
    {
        Click("hrq_fm_pj_4");
        Program.Wait(scene, 8);
        scene.SendEvent("OnEnd");
        // Waiting 10 s after OnEnd checks that no pending step runs afterwards and undoes the
        // restored state.
        Program.Wait(scene, 10);
        Assert.True(Shown("TypeOfModelA") && Shown("TypeOfModelATarget") && Shown("hrq_fam01"));
        Assert.False(Shown("FTSHRQ_poumian") || Shown("hrq_tian") || Shown("tx1") || Shown("tx4") || Shown("tx5"));
        Assert.False(Clickable("hrq_fm_pj_4") || Clickable("hrq_fm_pj_1"));
        Assert.Equal(0.6889511f, scene.GetEntity<Transform>("hrq_fm_pj_4").localPosition.z);
    }

    [Fact]
    public void ParticleSystemsScaleWithTheirParentHiddenOnesToo()
    {
        new ParticleSystemSceneComponent().SetZoomFollowParent();
        Assert.Equal(ParticleSystemScalingMode.Hierarchy, Object.FindObjectsOfType<ParticleSystem>(true)[0].scalingMode);
    }
}
