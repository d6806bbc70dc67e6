/*
 * Checks pedestrian People behaviour, objective prompts and Partner following by building each
 * actor from scratch, advancing time with StandIn.Run and StandIn.Step, and asserting on state,
 * position and animator triggers. MakePerson and MakePartner give every test the same set-up, so
 * each test changes only the fields it exercises. Time advances in chunks chosen to land either
 * side of the delays under test. For example, 0.8, then 0.6, then 0.5 seconds fall around an
 * IdleTime of 1 and a TurnTime of 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Pedestrians, objective people and partners.</summary>
public class PeopleTests : SceneTest
{
    /// <summary>
    /// Builds a person with patrol points at z=2 and z=-2, a 1 second idle, a 0.5 second turn, a
    /// radius-6 range sphere and a found destination at x=10. The player is passed in so that two
    /// people can share one player.
    /// </summary>
    static People MakePerson(Transform player)
    {
        People person = Make<People>("Person");
        Add<NavMeshAgent>(person);
        Add<Animator>(person);
        Sphere(person, 0.5f);
        person.HashString = Names("PeopleHash", 10);
        // HashIDs is sized to match the ten names in HashString.
        person.HashIDs = new int[10];
        person.PatrollingPoints = new[] { Make<Transform>("P0", new Vector3(0, 0, 2)), Make<Transform>("P1", new Vector3(0, 0, -2)) };
        person.player = player;
        person.IdleTime = 1;
        person.TurnTime = 0.5f;
        person.directionSpeed = 90;
        person.ObjectiveUI = Blank("ObjectiveUI");
        person.audioSource = Make<AudioSource>().transform;
        person.btn = Make<Button>();
        Add<Image>(person.btn);
        person.sprite = new Sprite();
        person.col = Sphere(Make<Transform>("Range"), 6).transform;
        // The range sphere starts inactive, and none of these tests turns it on.
        person.col.gameObject.SetActive(false);
        person.distance = 5;
        person.foundDestination = Make<Transform>("Found", new Vector3(10, 0, 0));
        return person;
    }

    [Fact]
    public void PedestrianPatrolsIdlesTurnsChangesPointAndOnceFoundGoesAway()
    {
        // The second person reuses the first one's player. It only checks that setFoundDestination
        // moves it to ACTION while the first person keeps patrolling.
        People person = MakePerson(Blank("Ganstar").transform), idler = MakePerson(person.player);
        // After 0.8 s the person has reached the first point at z=2 and is idling without having
        // rotated.
        StandIn.Run(0.8f);
        Assert.Equal(People.PeopleState.IDLE, person.peopleState);
        idler.setFoundDestination();
        Assert.Equal(2, person.transform.position.z, 3);
        Assert.Equal(0, person.transform.eulerAngles.y);
        // 0.8 + 0.6 = 1.4 s passes the 1 s IdleTime, so the person is now turning.
        StandIn.Run(0.6f);
        Assert.True(person.Turn);
        Assert.NotEqual(0, person.transform.eulerAngles.y);
        // Another 0.5 s covers TurnTime. Patrolling then resumes toward index 1 at z=-2, which is
        // why z drops below 2.
        StandIn.Run(0.5f);
        Assert.Equal(People.PeopleState.PATROLLING, person.peopleState);
        Assert.Equal(People.PeopleState.ACTION, idler.peopleState);
        Assert.Equal(1, person.index);
        Assert.True(person.transform.position.z < 2);
        // 5 s is enough to reach Found at x=10.
        person.setFoundDestination();
        StandIn.Run(5);
        Assert.Equal(People.PeopleState.ACTION, person.peopleState);
        Assert.Equal(10, person.transform.position.x, 3);
        // Destroyed Unity objects compare as false, so Assert.False(person) checks that the person
        // is removed during the next 5.1 s.
        StandIn.Run(5.1f);
        Assert.False(person);
    }

    [Fact]
    public void ObjectivePromptShowsNearThePlayerByRayOrDistanceWithItsSoundOnce()
    {
        Transform player = Make<Transform>("Gangstar", new Vector3(0, 0, 20));
        Sphere(player, 1.2f);
        People person = MakePerson(player);
        person.Objective = true;
        AudioSource sound = person.audioSource.GetComponent<AudioSource>();
        // After one step the button image holds the person's sprite. The prompt stays hidden
        // because the player at z=20 is out of reach.
        StandIn.Step();
        Assert.Same(person.sprite, person.btn.GetComponent<Image>().sprite);
        Assert.False(person.ObjectiveUI.activeSelf);
        // Runs once by ray and once with isDitance set. The player moves 4 units ahead, inside
        // distance 5, and then 20 further out. oneShots going from 1 to 2 shows that each approach
        // plays the sound once and leaving plays nothing.
        foreach (bool byDistance in new[] { false, true })
        {
            person.isDitance = byDistance;
            player.position = person.transform.position + new Vector3(0, 0, 4);
            StandIn.Run(0.5f);
            Assert.True(person.ObjectiveUI.activeSelf);
            Assert.Equal(byDistance ? 2 : 1, sound.oneShots.Count);
            player.position += new Vector3(0, 0, 20);
            StandIn.Step();
            Assert.False(person.ObjectiveUI.activeSelf);
        }
    }

    [Fact]
    public void CarKillsAPedestrian()
    {
        // The car's radius-1 sphere tagged Car sits 1 unit away and overlaps the person's 0.5
        // sphere, so one step kills the person and disables its collider.
        People person = MakePerson(Blank("Ganstar").transform);
        Transform car = Make<Rigidbody>("Car1", new Vector3(1, 0, 0)).transform;
        Sphere(car, 1, "Car");
        StandIn.Step();
        Assert.Equal(People.PeopleState.DIE, person.peopleState);
        Assert.False(person.GetComponent<Collider>().enabled);
        // Clearing the bool and stepping again checks that it is not set a second time. 3.1 s
        // later the person is gone.
        AnimatorOf(person).SetBool("PeopleHash6", false);
        StandIn.Step();
        Assert.False(Triggered(person, "PeopleHash6"));
        StandIn.Run(3.1f);
        Assert.False(person);
    }

    /// <summary>
    /// The partner starts at x=1 next to a spot at x=1. With Health 2, two GetHit calls kill it.
    /// </summary>
    static Partner MakePartner(Transform player)
    {
        Partner partner = Make<Partner>("Partner", new Vector3(1, 0, 0));
        Add<NavMeshAgent>(partner);
        Add<Animator>(partner);
        Transform spot = Make<Transform>("Spot", new Vector3(1, 0, 0));
        // Parenting the spot to the player makes it move with the player, which gives the partner
        // a new target when the player walks off.
        spot.SetParent(player);
        partner.RandamPositions = new[] { spot };
        partner.player = player;
        partner.Health = 2;
        partner.MissionFaild = Make<Animator>().transform;
        partner.mainAudioSourcePlayer = Make<AudioListener>().transform;
        partner.mainAudioSourceCar = Make<AudioListener>().transform;
        return partner;
    }

    [Fact]
    public void PartnerFollowsThePlayerWhenItWalksOffAndItsDeathFailsTheMission()
    {
        Transform player = Blank("Ganstar").transform;
        Partner partner = MakePartner(player);
        // The partner already stands at its spot, so the first step sets once and triggers Stop.
        StandIn.Step();
        Assert.True(partner.once);
        Assert.True(Triggered(partner, "Stop"));
        player.position = new Vector3(0, 0, 20);
        // The partner has not moved at 1.9 s but triggers Run by 2.1 s, so it waits about two
        // seconds before following.
        StandIn.Run(1.9f);
        Assert.Equal(0, partner.transform.position.z);
        StandIn.Run(0.2f);
        Assert.True(Triggered(partner, "Run"));
        // Six seconds is enough to cover the 20 units.
        StandIn.Run(6);
        Assert.Equal(20, partner.transform.position.z, 3);
        // The first hit triggers PartnerGetHit. The next step triggers Die and disables the
        // player's AudioListener.
        partner.GetHit();
        partner.GetHit();
        Assert.True(Triggered(partner, "PartnerGetHit"));
        StandIn.Step();
        Assert.True(Triggered(partner, "Die"));
        Assert.False(partner.mainAudioSourcePlayer.GetComponent<AudioListener>().enabled);
        // 2.1 s later MissionFaild gets PauseFarword while time still runs. Two more seconds stop
        // time.
        StandIn.Run(2.1f);
        Assert.True(Triggered(partner.MissionFaild, "PauseFarword"));
        Assert.NotEqual(0, Time.timeScale);
        StandIn.Run(2);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RobbingPartnerRunsBack()
    {
        Partner partner = MakePartner(Blank("Ganstar").transform);
        // With rob set, the partner runs to z=-5 within one second.
        partner.rob = true;
        StandIn.Run(1);
        Assert.Equal(-5, partner.transform.position.z, 3);
        Assert.True(Triggered(partner, "Run"));
    }
}
