/*
 * Covers Police officers chasing, shooting and dying, the FpsWeapons and Crosshair that damage
 * them, and the Level2 mission-complete step. MakePolice ties each officer to a level through
 * levelObjectives, and the player's currentLevel points at the same level. An officer's behaviour
 * turns on distanceFromPlayer 4 and the radius of its range sphere, and the tests place the player
 * on either side of both.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Police officers, the weapon that shoots them and the level that counts them.</summary>
public class PoliceTests : SceneTest
{
    /// <summary>
    /// MissionComplete starts inactive so the tests can see it switch on. MissionFaild carries an
    /// Animator so that its triggers can be checked.
    /// </summary>
    internal static Level2 MakeLevel()
    {
        Level2 level = Make<Level2>();
        level.MissionComplete = Blank("MissionComplete");
        level.MissionComplete.SetActive(false);
        level.MissionFaild = Make<Animator>().transform;
        return level;
    }

    /// <summary>
    /// range sets the radius of the officer's inactive range sphere. The two patrol points are
    /// blank transforms at the origin, and health starts at 100.
    /// </summary>
    static Police MakePolice(Player player, Vector3 position, Level2 level, float range)
    {
        Police officer = Make<Police>("Police", position);
        Add<NavMeshAgent>(officer);
        Add<Animator>(officer);
        Sphere(officer, 0.6f, "Enemy");
        officer.HashString = Names("PoliceHash", 10);
        officer.HashIDs = new int[10];
        officer.PatrollingPoints = new[] { Blank().transform, Blank().transform };
        officer.player = player.transform;
        officer.col = Sphere(Make<Transform>("Range"), range).transform;
        officer.col.gameObject.SetActive(false);
        officer.distanceFromPlayer = 4;
        officer.gunSparkTime = 0.1f;
        officer.Spark = Blank("Spark");
        officer.audioSource = Make<AudioSource>().transform;
        officer.health = 100;
        officer.levelObjectives = level.transform;
        return officer;
    }

    [Fact]
    public void OfficerChasesStopsShootsAndTheLastOnesDeathCompletesTheMission()
    {
        Player player = MakePlayer();
        Level2 level = MakeLevel();
        player.currentLevel = level.transform;
        Police officer = MakePolice(player, new Vector3(0, 0, 20), level, 8);
        // iAmLast, together with WaitForDiePolice already set, makes this officer's death the one
        // that completes the mission.
        officer.iAmLast = true;
        level.WaitForDiePolice = true; // left by an officer that went before
        // After 1 s the officer is chasing and has closed about 4 units from z=20. After 10 more
        // seconds it stops just outside 4 units and its shots have taken the player's health to
        // between 90 and 98.
        StandIn.Run(1);
        Assert.Equal(Police.EnemyState.ACTION, officer.enemyState);
        Assert.InRange(officer.transform.position.z, 15.5f, 16.5f);
        StandIn.Run(10);
        Assert.InRange(officer.transform.position.z, 3.9f, 4f);
        Assert.True(officer.insideRedius);
        Assert.InRange(player.Health, 90, 98);
        // The officer survives each of the ten forced GET_HIT steps and is in DIE one step later.
        for (int i = 0; i < 10; i++)
        {
            Assert.NotEqual(Police.EnemyState.DIE, officer.enemyState);
            officer.enemyState = Police.EnemyState.GET_HIT;
            StandIn.Step();
        }
        StandIn.Step();
        Assert.Equal(Police.EnemyState.DIE, officer.enemyState);
        // Clearing the bool and stepping again checks that it is not set a second time.
        AnimatorOf(officer).SetBool("PoliceHash6", false);
        StandIn.Step();
        Assert.False(Triggered(officer, "PoliceHash6"));
        // The player's health is recorded to check that a dying officer no longer shoots.
        int health = player.Health;
        // At 2.9 s the mission is not complete. By 3.1 s the officer is destroyed,
        // WaitForDiePolice is still set and MissionComplete is on.
        StandIn.Run(2.9f);
        Assert.False(level.MissionComplete.activeSelf);
        StandIn.Run(0.2f);
        Assert.False(officer);
        Assert.True(level.WaitForDiePolice);
        Assert.True(level.MissionComplete.activeSelf);
        Assert.Equal(health, player.Health);
    }

    [Fact]
    public void OfficerSpeedAndRangeFollowTheDistanceAndACarKillsAtOnce()
    {
        Player player = MakePlayer();
        // The officer at z=6 moves at speed 1 inside range 8. At distance 16 it is outside the
        // range and moves at 4. At 3 units, inside distanceFromPlayer 4, its speed is 0.
        Police officer = MakePolice(player, new Vector3(0, 0, 6), MakeLevel(), 8);
        StandIn.Step();
        Assert.Equal(1, officer.GetComponent<NavMeshAgent>().speed);
        Assert.True(officer.insideRedius);
        player.transform.position = new Vector3(0, 0, -10);
        StandIn.Step();
        Assert.Equal(4, officer.GetComponent<NavMeshAgent>().speed);
        Assert.False(officer.insideRedius);
        player.transform.position = officer.transform.position - new Vector3(0, 0, 3);
        StandIn.Step();
        Assert.Equal(0, officer.GetComponent<NavMeshAgent>().speed);
        // The car's 1.5 sphere 2 units away overlaps the officer's 0.6 sphere, so one step kills
        // the officer and disables its collider.
        Transform car = Make<Rigidbody>("Car1", officer.transform.position + new Vector3(2, 0, 0)).transform;
        Sphere(car, 1.5f, "Car");
        StandIn.Step();
        Assert.True(officer.die);
        Assert.False(officer.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void HeldTriggerShootsOncePerDelayHittingTheOfficerAndReloadRefills()
    {
        Player player = MakePlayer();
        Level2 level = MakeLevel();
        player.currentLevel = level.transform;
        Camera camera = Make<Camera>("Main Camera", new Vector3(0, 0.5f, 0));
        camera.tag = "MainCamera";
        FpsWeapons weapons = player.GetComponent<FpsWeapons>();
        weapons.crosshair.txt = Make<Text>();
        Police officer = MakePolice(player, new Vector3(0, 0, 12), level, 1);
        // Holding the trigger for 1.2 s at the officer 12 units ahead fires three shots. Each shot
        // takes 10 health, and the crosshair shows the Enemy tag.
        weapons.ShootPointerDown();
        StandIn.Run(1.2f);
        weapons.ShootPointerUp();
        StandIn.Step();
        // Shots are counted from the clip. For example, bulletperClip 2 gives 5 - 2 = 3 shots and
        // a txtBullet of "2".
        int shots = 5 - weapons.WeaponList[0].bulletperClip;
        Assert.Equal(3, shots);
        Assert.Equal("2", weapons.txtBullet.text);
        Assert.Equal("Enemy", weapons.crosshair.txt.text);
        Assert.Equal(100 - 10 * shots, officer.health);
        // Reload disables aim at once and sets isLoadingWeapon on the next step. After 1.1 s the
        // text shows "99" and aim works again.
        weapons.ReloadPointerDown();
        Assert.False(weapons.aim.interactable);
        StandIn.Step();
        Assert.True(weapons.isLoadingWeapon);
        StandIn.Run(1.1f);
        Assert.Equal("99", weapons.txtBullet.text);
        Assert.True(weapons.aim.interactable);
        Assert.False(weapons.isLoadingWeapon);
    }

    [Fact]
    public void CrosshairHitsThePartnerWhoseChildColliderIsUnderIt()
    {
        Camera camera = Make<Camera>("Main Camera");
        camera.tag = "MainCamera";
        Partner partner = Make<Partner>();
        // The partner is disabled so its own Update does not run. Its collider is on a child named
        // Body, 5 units in front of the camera, and HitEnemy lowers the parent partner's Health
        // from 3 to 2.
        partner.enabled = false;
        Add<Animator>(partner);
        partner.Health = 3;
        Transform body = Make<Transform>("Body", new Vector3(0, 0, 5));
        Sphere(body, 0.5f, "Partner");
        body.SetParent(partner.transform);
        Crosshair crosshair = new Crosshair { txt = Make<Text>() };
        crosshair.HitEnemy();
        Assert.Equal(2, partner.Health);
        Assert.True(Triggered(partner, "PartnerGetHit"));
        Assert.Equal("Partner", crosshair.txt.text);
    }
}
