/*
 * Exercises the smaller scene scripts one at a time: the menu, the car button, a cut scene,
 * several cameras, the use prompt, a touch pedal, level reset, the countdown and the minimap
 * marker group. Each test builds only the object under test. It then drives that object through
 * StandIn steps and Input, and checks transforms, UI state, or the calls recorded in StandIn.drawn
 * and buildLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, the cameras, the buttons, the level reset, the countdown and the minimap group.</summary>
public class SceneScriptTests : SceneTest
{
    /// <summary>
    /// Counts calls to a private Action method reached by message name, so the use-prompt test can
    /// see that E reached the object ahead.
    /// </summary>
    class ActionTarget : MonoBehaviour
    {
        public int actions;
        void Action() { actions++; }
    }

    [Fact]
    public void MenuDrawsTitleAndButtonsQuitQuitsAndPlayLoadsLevel1()
    {
        List<string> built = new List<string>();
        // buildLevel records each level name so the test can see that Play loads level1 exactly
        // once. drawn lists the GUI items in draw order.
        StandIn.buildLevel = built.Add;
        EndlessRunnerMenu menu = Make<EndlessRunnerMenu>();
        StandIn.Step();
        Assert.Equal(new[] { "Box: EndLess Runner", "Button: Play", "Button: Quit" }, StandIn.drawn);
        // Quit sets quitRequested. Play sets menu.play and loads level1.
        StandIn.Click("Quit");
        StandIn.Step();
        Assert.True(StandIn.quitRequested);
        StandIn.Click("Play");
        StandIn.Step();
        Assert.True(menu.play);
        Assert.Equal(new[] { "level1" }, built);
        Assert.Equal("level1", Application.loadedLevelName);
    }

    [Fact]
    public void CarButtonShowsOnlyWhileThePlayerIsInReach()
    {
        NeerToCar near = Make<NeerToCar>("Car");
        // The car's radius-4 sphere and the player's radius-1 sphere 3 units away overlap, which
        // shows the button and sets InsideCar. At 9 units they do not overlap and the button
        // hides.
        near.col = Sphere(near, 4).transform;
        near.carBtn = Make<Button>();
        Transform player = Make<Transform>("Ganstar", new Vector3(0, 0, 3));
        Sphere(player, 1, "Ganstar");
        near.player = player;
        StandIn.Step();
        Assert.True(near.carBtn.gameObject.activeSelf);
        Assert.True(near.InsideCar);
        player.position = new Vector3(0, 0, 9);
        StandIn.Step();
        Assert.False(near.carBtn.gameObject.activeSelf);
    }

    [Fact]
    public void PartnersCutSceneWalksForItsTimeThenEnds()
    {
        CutScene2 scene = Make<CutScene2>();
        scene.partner1 = Blank().transform;
        scene.partner2 = Blank().transform;
        scene.speed = 0.1f;
        scene.CutSceneTime = 1;
        // Both partners are near z=2.5 at 0.5 s. After 1.5 s the scene object is inactive and
        // partner2 has stopped between 5 and 5.3.
        StandIn.Run(0.5f);
        Assert.Equal(2.5f, scene.partner1.position.z, 1);
        Assert.Equal(2.5f, scene.partner2.position.z, 1);
        StandIn.Run(1);
        Assert.False(scene.gameObject.activeSelf);
        Assert.InRange(scene.partner2.position.z, 5f, 5.3f);
    }

    [Fact]
    public void FollowCameraClosesOnItsTargetInXAndY()
    {
        MainCamera1 follow = Make<MainCamera1>();
        follow.target = Blank("Target");
        follow.target.transform.position = new Vector3(10, 5, 30);
        // With magnitude and speed at 1, the first step moves x to 0.2 toward 10. After 5 s the
        // camera sits at x 10 and y 5 while z stays 0.
        follow.magnitude = 1;
        follow.speed = 1;
        StandIn.Step();
        Assert.Equal(0.2f, follow.transform.position.x, 3);
        StandIn.Run(5);
        Assert.Equal(10, follow.transform.position.x, 0);
        Assert.Equal(5, follow.transform.position.y, 0);
        Assert.Equal(0, follow.transform.position.z);
    }

    [Fact]
    public void OrbitCameraTurnsWithTheMouseAtItsDistanceAndClampsPitch()
    {
        RCCCameraOrbit orbit = Make<RCCCameraOrbit>();
        orbit.target = Blank("Target").transform;
        // Mouse X of 1 yaws the camera 5 degrees at a distance of 10. Mouse Y of -100 is clamped
        // so the pitch stops at 80.
        Input.SetAxis("Mouse X", 1);
        StandIn.Step();
        Assert.Equal(5, orbit.transform.eulerAngles.y, 2);
        Assert.Equal(10, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
        Input.SetAxis("Mouse Y", -100);
        StandIn.Step();
        Assert.Equal(80, orbit.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void CarCameraConfigSetsTheMainCameraOnEnableAndSkipsWithoutOne()
    {
        Camera camera = Make<Camera>("Main Camera");
        camera.tag = "MainCamera";
        RCCCarCamera carCamera = Add<RCCCarCamera>(camera);
        RCCCarCameraConfig config = Make<RCCCarCameraConfig>();
        // With the Main Camera active, the car camera reads distance 10 and height 5. Once the
        // camera is inactive, re-enabling the config with height 9 leaves the height at 5.
        Assert.Equal(10, carCamera.distance);
        Assert.Equal(5, carCamera.height);
        camera.gameObject.SetActive(false);
        config.enabled = false;
        config.height = 9;
        config.enabled = true;
        Assert.Equal(5, carCamera.height);
    }

    [Fact]
    public void FixedCamFacesThePlayer()
    {
        RCCChildFixedCam cam = Make<RCCChildFixedCam>();
        // The first step runs with no player set. With the player at (5,0,5) the camera faces 45
        // degrees, giving a forward of (0.7071, 0, 0.7071).
        StandIn.Step();
        cam.player = Blank("Player").transform;
        cam.player.position = new Vector3(5, 0, 5);
        StandIn.Step();
        Assert.Equal(0.7071f, cam.transform.forward.x, 3);
        Assert.Equal(0.7071f, cam.transform.forward.z, 3);
    }

    [Fact]
    public void UsePromptShowsWhileSomethingIsAheadAndESendsAction()
    {
        Make<RCCEnterExitCamera>();
        StandIn.Step();
        // Nothing is drawn while nothing is ahead. A 0.5 sphere 2 units ahead shows the label, and
        // pressing E sends Action once.
        Assert.Empty(StandIn.drawn);
        ActionTarget door = Make<ActionTarget>("Door", new Vector3(0, 0, 2));
        Sphere(door, 0.5f);
        StandIn.Step();
        Assert.Equal(new[] { "Label: Press ''E'' key to Use" }, StandIn.drawn);
        Assert.Equal(0, door.actions);
        Input.PressKey(KeyCode.E);
        StandIn.Step();
        Assert.Equal(1, door.actions);
    }

    [Fact]
    public void PedalRampsUpWhilePressedAndBackWhenReleased()
    {
        RCCNGUIController pedal = Make<RCCNGUIController>();
        // Input rises at 3 per second, reaching 0.6 after 0.2 s and capping at 1. On release it
        // falls at the same rate, giving 0.7 after 0.1 s and 0 by 0.4 s.
        pedal.gameObject.SendMessage("OnPress", true);
        StandIn.Run(0.2f);
        Assert.Equal(0.6f, pedal.input, 2);
        StandIn.Run(0.2f);
        Assert.Equal(1, pedal.input);
        pedal.gameObject.SendMessage("OnPress", false);
        StandIn.Run(0.1f);
        Assert.Equal(0.7f, pedal.input, 2);
        StandIn.Run(0.3f);
        Assert.Equal(0, pedal.input);
    }

    [Fact]
    public void ReleasingRReloadsTheLoadedLevel()
    {
        // level1 is index 1. Each build also creates an RCCReset_Scene, so the reloaded level has
        // the reset script again.
        StandIn.levels.AddRange(new[] { "menu", "level1" });
        List<string> built = new List<string>();
        StandIn.buildLevel = level => { built.Add(level); Make<RCCReset_Scene>(); };
        Application.LoadLevel("level1");
        StandIn.Step();
        StandIn.Step();
        Assert.Equal(new[] { "level1" }, built);
        // Releasing R rebuilds level1 a second time, and loadedLevel stays 1.
        Input.ReleaseKey(KeyCode.R);
        StandIn.Step();
        Assert.Equal(new[] { "level1", "level1" }, built);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CountdownShowsMinutesTurnsRedUnder50AndStopsTheGameAtZero()
    {
        TimerClass timer = Make<TimerClass>();
        Text text = Add<Text>(timer);
        timer.GOM = Blank("GameOver");
        timer.GOM.SetActive(false);
        // 125 seconds shows as minutes and zero-padded seconds, "2:05", with a red channel of 0.
        timer.timer = 125;
        StandIn.Step();
        Assert.Equal("2:05", text.text);
        Assert.Equal(0, text.color.r);
        // 49.5 shows "0:49" without the fraction and turns the red channel to 199/255 below 50.
        timer.timer = 49.5f;
        StandIn.Step();
        Assert.Equal("0:49", text.text);
        Assert.Equal(199 / 255f, text.color.r);
        // Running past zero sets timeScale and volume to 0, turns sound off, shows GOM and hides
        // the timer object.
        timer.timer = 0.01f;
        StandIn.Run(0.04f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(timer.sound);
        Assert.True(timer.GOM.activeSelf);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void MarkerGroupRectIsItsRectTransform()
    {
        MarkerGroup group = Make<MarkerGroup>();
        // MarkerGroupRect must be the object's own transform, typed as a RectTransform.
        Assert.IsType<RectTransform>(group.MarkerGroupRect);
        Assert.Same(group.transform, group.MarkerGroupRect);
    }
}
