/*
 * Drives the on-foot Player through joystick input, direction states, first-person switching,
 * camera dragging, jumping and damage. It uses MakePlayer from the base class and a MainCamera
 * built here. Input arrives either as Rotation drag events that feed CrossPlatformInputManager
 * axes, or directly through deltaX and deltaY. Player turns that input into a PlayerState and
 * movement. The first-person test calls SwitchToFirstPerson on both the camera and the player,
 * because its asserts check the camera's rig objects as well as the player's FpsEnable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The player on foot: joystick, first person, camera turn, jump, hits, weapon.</summary>
public class PlayerTests : SceneTest
{
    /// <summary>
    /// Parents the camera to the player at BackPos (0,2,-4) and sets SwitchPos (0,0.5,0.2) as the
    /// first-person spot. Each rig object is a blank GameObject so that its activeSelf can be
    /// checked.
    /// </summary>
    static MainCamera MakeCamera(Player player)
    {
        MainCamera camera = Make<MainCamera>("Main Camera");
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        camera.transform.SetParent(player.transform);
        // localPosition and BackPos get one shared value, so the camera starts exactly at its back
        // position.
        camera.transform.localPosition = camera.BackPos = new Vector3(0, 2, -4);
        camera.SwitchPos = new Vector3(0, 0.5f, 0.2f);
        camera.speed = 20;
        camera.player = player.transform;
        camera.isActionRound = true;
        camera.touchCameraControlForTPC.camera = camera.transform;
        camera.ThirdPersonController = Blank();
        camera.FirstPersonController = Blank();
        camera.ThirdPersonBody = Blank();
        camera.FpsHands = Blank();
        camera.ThirdPersonGun = Blank();
        camera.JoyStick = Blank();
        camera.FpsJoyStick = Blank();
        camera.ThirdPersonPanel = Blank();
        camera.Jump = Blank();
        return camera;
    }

    [Fact]
    public void JoystickDragMovesThePlayerAndReleaseStops()
    {
        Player player = MakePlayer();
        // The joystick sits at (100,100) with a range of 20. A drag to (100,150) is 50 up, clamped
        // to 20, giving (100,120) and a full Vertical axis of 1.
        Rotation joystick = Make<Rotation>("JoyStick", new Vector3(100, 100, 0));
        joystick.MovementRange = 20;
        joystick.player = player.transform;
        StandIn.Step();
        joystick.OnDrag(new PointerEventData { position = new Vector2(100, 150) });
        Assert.Equal(new Vector3(100, 120, 0), joystick.transform.position);
        Assert.Equal(1, CrossPlatformInputManager.GetAxis("Vertical"));
        // One second at full forward reaches z of about 2.4, with the animator float at HashId[0]
        // at 1.
        StandIn.Run(1);
        Assert.Equal(Player.PlayerState.UP, player.playerState);
        Assert.InRange(player.transform.position.z, 2.3f, 2.5f);
        Assert.Equal(1, AnimatorOf(player).GetFloat(player.GetComponent<HashID>().HashId[0]), 2);
        // Release zeroes the axis. After one step the player holds its position for 0.5 s in IDLE.
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(0, CrossPlatformInputManager.GetAxis("Vertical"));
        StandIn.Step();
        float stoppedAt = player.transform.position.z;
        StandIn.Run(0.5f);
        Assert.Equal(Player.PlayerState.IDLE, player.playerState);
        Assert.Equal(stoppedAt, player.transform.position.z);
    }

    /// <summary>
    /// Every row seeds playerState with DOWN, so the (10,5) row expecting DOWN cannot be told apart
    /// from no change. Per the rows, a positive deltaX alone gives LEFT.
    /// </summary>
    [Theory]
    [InlineData(0, 20, Player.PlayerState.UP)]
    [InlineData(19, -20, Player.PlayerState.DOWN)]
    [InlineData(20, 20, Player.PlayerState.UP_RIGHT)]
    [InlineData(-20, 20, Player.PlayerState.UP_LEFT)]
    [InlineData(20, -20, Player.PlayerState.DOWN_RIGH)]
    [InlineData(-20, -20, Player.PlayerState.DOWN_LEFT)]
    [InlineData(20, 0, Player.PlayerState.LEFT)]
    [InlineData(-20, -19, Player.PlayerState.RIGHT)]
    [InlineData(0, 0, Player.PlayerState.IDLE)]
    [InlineData(10, 5, Player.PlayerState.DOWN)]
    public void JoystickOffsetsPickTheDirectionState(int deltaX, int deltaY, Player.PlayerState state)
    {
        Player player = Make<Player>();
        player.playerState = Player.PlayerState.DOWN;
        player.deltaX = deltaX;
        player.deltaY = deltaY;
        player.GetControllerMove();
        Assert.Equal(state, player.playerState);
    }

    [Fact]
    public void SidewaysDragTurnsThePlayerWhileTheCameraTurnIsOn()
    {
        Player player = MakePlayer();
        // With RoatateThirdPerson on, deltaX -20 gives RIGHT but turns the player instead of
        // moving it. x stays 0 and the yaw ends between 180 and 185 degrees.
        player.RoatateThirdPerson = true;
        player.deltaX = -20;
        StandIn.Run(1);
        Assert.Equal(Player.PlayerState.RIGHT, player.playerState);
        Assert.Equal(0, player.transform.position.x);
        Assert.InRange(player.transform.eulerAngles.y, 180, 185);
    }

    [Fact]
    public void FirstPersonSwitchesTheRigAndLookAndBackRestoresThirdPerson()
    {
        Player player = MakePlayer();
        MainCamera camera = MakeCamera(player);
        StandIn.Step();
        // After 0.5 s the first-person rig is active, the field of view is 30 and the camera sits
        // at SwitchPos.
        camera.SwitchToFirstPerson();
        player.SwitchToFirstPerson();
        StandIn.Run(0.5f);
        Assert.True(camera.FirstPersonController.activeSelf && camera.FpsHands.activeSelf && camera.FpsJoyStick.activeSelf);
        Assert.False(camera.ThirdPersonController.activeSelf || camera.ThirdPersonPanel.activeSelf);
        Assert.Equal(30, camera.GetComponent<Camera>().fieldOfView);
        Assert.Equal(camera.SwitchPos, camera.transform.localPosition);
        // In first person, deltaX 20 for 1 s turns the player to a yaw of 60. FpsUpEnable then
        // moves it 2 to 3 units.
        player.deltaX = player.deltaY = 20;
        StandIn.Run(1);
        Assert.Equal(60, player.transform.eulerAngles.y, 0);
        player.FpsUpEnable();
        StandIn.Run(1);
        Assert.InRange(player.transform.position.magnitude, 2, 3);
        // Switching both again restores third person with a field of view of 60 and FpsEnable off.
        // Forward input then covers the same 2.4 units as the joystick test.
        camera.SwitchToFirstPerson();
        player.SwitchToFirstPerson();
        StandIn.Step();
        Assert.True(camera.ThirdPersonController.activeSelf && camera.ThirdPersonBody.activeSelf && camera.JoyStick.activeSelf);
        Assert.False(camera.FirstPersonController.activeSelf);
        Assert.Equal(60, camera.GetComponent<Camera>().fieldOfView);
        Assert.False(player.FpsEnable);
        Vector3 back = player.transform.position;
        player.deltaY = 20;
        StandIn.Run(1);
        Assert.InRange(Vector3.Distance(back, player.transform.position), 2.3f, 2.5f);
        // While the weapon is loading, SwitchToFirstPerson leaves FpsEnable off.
        player.GetComponent<FpsWeapons>().isLoadingWeapon = true;
        player.SwitchToFirstPerson();
        Assert.False(player.FpsEnable);
    }

    [Fact]
    public void DragTurnsTheThirdPersonCameraAndDeactivatingEasesItBack()
    {
        Player player = MakePlayer();
        MainCamera camera = MakeCamera(player);
        camera.ActiveThirdPersonCamMove();
        // Mouse X of 2 for one step yaws the camera to 10 degrees and sets RoatateThirdPerson.
        // After deactivation the same input does not push past 10, and over 5 s the yaw eases to 0
        // and the flag clears.
        Input.SetAxis("Mouse X", 2);
        StandIn.Step();
        Assert.True(player.RoatateThirdPerson);
        Assert.Equal(10, camera.transform.eulerAngles.y, 2);
        camera.deactiveThirdPersonCamMove();
        Input.SetAxis("Mouse X", 2);
        StandIn.Step();
        Assert.InRange(camera.transform.eulerAngles.y, 9, 10);
        StandIn.Run(5);
        Assert.InRange(camera.transform.eulerAngles.y, 0, 0.01f);
        Assert.False(player.RoatateThirdPerson);
    }

    [Fact]
    public void JumpGoesUpOnceUntilItUnlocksAfterOneAndAHalfSeconds()
    {
        Player player = MakePlayer();
        Rigidbody body = player.GetComponent<Rigidbody>();
        // Jump sets an upward velocity of 5 and the bool at HashId[5]. The velocity is zeroed by
        // hand so the next check sees only a new jump.
        player.Jump();
        Assert.Equal(5, body.velocity.y);
        Assert.True(AnimatorOf(player).GetBool(player.GetComponent<HashID>().HashId[5]));
        body.velocity = Vector3.zero;
        // At 1.4 s a second jump does nothing. At 1.6 s jumping works again.
        StandIn.Run(1.4f);
        player.Jump();
        Assert.Equal(0, body.velocity.y);
        StandIn.Run(0.2f);
        player.Jump();
        Assert.Equal(5, body.velocity.y);
    }

    [Fact]
    public void HitsLowerHealthAndTheLastOneFailsTheMissionAndStopsTime()
    {
        Player player = MakePlayer();
        Level2 level = Make<Level2>();
        level.MissionFaild = Make<Animator>().transform;
        player.currentLevel = level.transform;
        // After eleven hits from 12 the text reads 1%, the first health image is off and
        // BlinkingBar gets Hurt. The twelfth hit still leaves the player alive.
        player.Health = 12;
        for (int i = 0; i < 11; i++) player.GetHit();
        Assert.Equal("1%", player.HealthPercentTxt.text);
        Assert.False(player.HealthImage[0].enabled);
        Assert.True(player.HealthImage[1].enabled);
        Assert.True(Triggered(player.BlinkingBar, "Hurt"));
        player.GetHit();
        Assert.False(player.playerDie);
        // The thirteenth hit shows 0%, sets playerDie and the bool at HashId[4], and triggers
        // PauseFarword on the current level's MissionFaild. 3.1 s later the UI is hidden and time
        // is stopped.
        player.GetHit();
        Assert.Equal("0%", player.HealthPercentTxt.text);
        Assert.True(player.playerDie);
        Assert.True(AnimatorOf(player).GetBool(player.GetComponent<HashID>().HashId[4]));
        Assert.True(Triggered(level.MissionFaild, "PauseFarword"));
        StandIn.Run(3.1f);
        Assert.False(player.UI.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }
}
