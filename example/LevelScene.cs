/*
 * Builds one level scene by creating GameObjects, adding the game's components and setting their
 * fields by hand, as a scene file would. The constructor runs as an Engine.Scenes builder, so no
 * component wakes until it returns, and every field set after AddComponent is in place before
 * Awake. The bikes, the finish line and the missile launcher sit on a circle of Radius round the
 * origin. The second bike's layout starts inactive. Ads fills the ad id fields through Serialize.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One level scene's objects, built in code from the game's scripts as the scene file would hold
/// them, with blank placeholders for the art. The bikes start on a round course whose finish line
/// they cross once a lap.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// Bikes start at (0, 0, 50), the finish is a quarter turn on at (50, 0, 0), and the launcher
    /// is half a turn on at (0, 0, -50).
    /// </summary>
    public const float Radius = 50;
    public readonly Gameplay_Menu2 menu;
    public readonly GameObject bikeA, bikeB;
    public readonly Renderer[] poles;

    public LevelScene(int scene)
    {
        // No blank ids are passed, so every ad id field gets a placeholder.
        Ads();
        // Prefabs stay outside the scene, so only their clones are found by tag, and the tag set
        // here carries over to each clone.
        GameObject fire = Engine.Prefab("Fire");
        fire.tag = "fire";
        Rigidbody rocket = Engine.Prefab("Rocket").AddComponent<Rigidbody>();

        GameObject finish = new GameObject("Finish") { tag = "finish" };
        finish.transform.position = new Vector3(Radius, 0, 0);
        finish.AddComponent<Collider>().size = new Vector3(12, 4, 1);
        // Must be assigned before Bike runs, because each bike's RaycastColliders gets this array.
        poles = new[] { Add<Renderer>("FinishPoleLeft"), Add<Renderer>("FinishPoleRight") };

        // Built before the bikes because Bike reads menu.gameObject; in the other order that read
        // throws.
        menu = Add<Gameplay_Menu2>("Canvas", "canvas");
        bikeA = Bike("Bike");
        bikeB = Bike("Bike2");
        Transform[] forest = { Add<Transform>("ForestTarget1"), Add<Transform>("ForestTarget2") };
        menu.LevelComplete = Inactive("LevelComplete");
        menu.LevelFailed = Inactive("LevelFailed");
        menu.PauseMenu = Inactive("PauseMenu");
        menu.PauseBtn = new GameObject("PauseButton");
        menu.Barrier = new GameObject("Barrier");
        menu.GameMusic = new[] { Add<AudioSource>("Music"), Add<AudioSource>("BikeSound") };
        menu.Traffic = new[] { new GameObject("Traffic1"), Inactive("Traffic2") };
        // The first helicopter's HeliCount follows the scene: scene 2 gives First and scene 3
        // gives Second. The second helicopter is always Third.
        menu.HeliList = new[] { Heli("Helicopter", bikeA, scene == 2 ? HeliCount.First : HeliCount.Second, forest, rocket), Heli("Helicopter2", bikeB, HeliCount.Third, forest, rocket) };
        menu.HeliList[1].SetActive(false);
        menu.Bike1 = new[] { bikeA, new GameObject("BikeCamera") };
        menu.Bike2 = new[] { bikeB, Inactive("Bike2Camera") };
        // Its components have not woken yet, so no OnDisable runs, and GetComponent below still
        // finds its MotorControl.
        bikeB.SetActive(false);
        menu.BikeGui = new[] { bikeA.GetComponent<MotorControl>(), bikeB.GetComponent<MotorControl>() };

        MissileLauncher launcher = Add<MissileLauncher>("MissileLauncher");
        launcher.transform.position = new Vector3(0, 0, -Radius);
        launcher.gameObject.AddComponent<AudioSource>();
        launcher.launchSound = new AudioClip { name = "MissileLaunch" };
        launcher.blastSound = new AudioClip { name = "MissileBlast" };
        GameObject missile = Engine.Prefab("Missile");
        missile.tag = "missile";
        missile.AddComponent<Collider>();
        launcher.missile = missile.AddComponent<Rigidbody>();
        missile.AddComponent<MissileAttack>().Fire = fire;

        GameObject Bike(string name)
        {
            GameObject bike = new GameObject(name) { tag = "Bike" };
            bike.transform.position = new Vector3(0, 0, Radius);
            // A yaw of 90 degrees faces +x, the tangent to the circle at (0, 0, Radius).
            bike.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
            bike.AddComponent<Collider>();
            bike.AddComponent<Rigidbody>();
            bike.AddComponent<MotorControl>();
            bike.AddComponent<RaycastColliders>().FinishPoles = poles;
            bike.AddComponent<GameLogic>().Canvas = menu.gameObject;
            return bike;
        }
    }

    static GameObject Heli(string name, GameObject bike, HeliCount hc, Transform[] forest, Rigidbody rocket)
    {
        BikeFollow heli = Add<BikeFollow>(name);
        // The helicopter is 20 units behind the bike (which faces +x) and 12 units up, for example
        // (-20, 12, 50) for a bike at the start.
        heli.transform.position = bike.transform.position + new Vector3(-20, 12, 0);
        heli.target = bike.transform;
        heli.hc = hc;
        heli.ForestTargets = forest;
        heli.Rocket = rocket;
        heli.HeliEnd = heli.transform;
        return heli.gameObject;
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    /// <summary>Sets a field as the inspector would, private or not.</summary>
    public static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>The ad manager and AdInitialization, with placeholder ids but for the blank ones.</summary>
    public static AdInitialization Ads(params string[] blank)
    {
        Add<AdsManagerLhr>("AdsManager");
        AdInitialization ads = Add<AdInitialization>("AdInitialization");
        // Each id not in blank gets "YOUR_" plus its name in upper case, so "BannerId" becomes
        // "YOUR_BANNERID". Listed ids keep the field's default. A name with no matching field
        // makes Serialize throw.
        foreach (string id in new[] { "HeyzapId", "UnityId", "InterstitialId", "BannerId", "NativeSmallId", "NativeLarge1", "NativeLarge2", "AppLovinSdkKey" })
            if (Array.IndexOf(blank, id) < 0)
                Serialize(ads, id, "YOUR_" + id.ToUpperInvariant());
        return ads;
    }
}
