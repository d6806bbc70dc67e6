using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test, and the small scenes the tests build in code.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        StandIn.Reset();
        // Seeding with 7 after the reset makes random draws repeat from run to run, so results
        // that depend on them stay the same.
        UnityEngine.Random.InitState(7);
    }

    protected static T Make<T>(string name = null, Vector3 position = default) where T : Component
    {
        // Without a name, the object takes the component's type name, so Make<Text>() gives an
        // object named "Text".
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    protected static T Add<T>(Component on) where T : Component { return on.gameObject.AddComponent<T>(); }

    protected static SphereCollider Sphere(Component on, float radius, string tag = "Untagged")
    {
        SphereCollider sphere = Add<SphereCollider>(on);
        sphere.radius = radius;
        // The tag is set on the whole object, so a later Sphere call on the same object replaces
        // it.
        on.gameObject.tag = tag;
        return sphere;
    }

    protected static Animator AnimatorOf(Component c) { return c.GetComponent<Animator>(); }

    protected static bool Triggered(Component c, string name) { return c.GetComponent<Animator>().GetBool(name); }

    protected static string[] Names(string prefix, int count)
    {
        string[] names = new string[count];
        // Names("PlayerHash", 3) gives PlayerHash0, PlayerHash1 and PlayerHash2.
        for (int i = 0; i < count; i++) names[i] = prefix + i;
        return names;
    }

    protected static GameObject Blank(string name = "blank") { return new GameObject(name); }

    /// <summary>The player "Ganstar" as the level holds it: animator, hashes, look, weapon, body.</summary>
    protected static Player MakePlayer(Vector3 position = default)
    {
        Player player = Make<Player>("Ganstar", position);
        Add<Animator>(player);
        Add<Rigidbody>(player);
        Sphere(player, 1.2f, "Ganstar");
        HashID hash = Add<HashID>(player);
        hash.HashStrings = Names("PlayerHash", 6);
        // HashId has one slot for each of the six HashStrings, and the weapon's two strings
        // likewise get two slots.
        hash.HashId = new int[6];
        Add<MSPFpsme>(player);
        FpsWeapons weapons = Add<FpsWeapons>(player);
        weapons.WeaponList = new[] { new Weapons { HashStrings = new[] { "Fire", "Reload" }, HashId = new int[2],
            bulletperClip = 5, Weapon = Make<Animator>("Gun").gameObject, Muzzle = Blank("Muzzle"), ReloadTime = 1 } };
        weapons.audioSource = Make<AudioSource>().transform;
        weapons.txtBullet = Make<Text>();
        weapons.aim = Make<Button>();
        weapons.delayTime = 0.5f;
        weapons.boolDelay = true;
        weapons.fpsFireState = FpsWeapons.FpsFireState.EMPTY;
        player.Health = 100;
        player.SpeedDevision = 20;
        player.directionSpeed = 90;
        player.IncreamentYValue = 90;
        player.fpsPlayerSpeed = 20;
        player.HealthPercentTxt = Make<Text>();
        player.BlinkingBar = Make<Image>();
        // The blinking bar gets its own Animator, separate from the player's.
        Add<Animator>(player.BlinkingBar);
        player.HealthImage = new[] { Make<Image>(), Make<Image>() };
        player.UI = Blank("UI");
        player.jumpForce = 5;
        player.SwitchCam = true;
        return player;
    }
}
