using System;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

public class PlayTests
{
    /// <summary>A level scene as LevelScene builds it, at the level the menu picked.</summary>
    static LevelScene Level(int level, Action<LevelScene> edit = null)
    {
        // Set before Load so the scene's first frame sees the level.
        Menu.count = level;
        // For example, level 1 gives scene 2, and level 4 gives 4 % 2 == 0, so scene 3.
        int scene = level % 2 == 1 ? 2 : 3;
        LevelScene built = null;
        // The edit runs in the build, before the first frame, so its changes act as if they were
        // in the scene file.
        Load(scene, () => { built = new LevelScene(scene); edit?.Invoke(built); });
        return built;
    }

    /// <summary>
    /// Lists the active flag of both objects in each of the four sets, in the order FirstSets and
    /// SecondSets use.
    /// </summary>
    static bool[] Layout(Gameplay_Menu2 menu) => new[]
    {
        menu.Traffic[0].activeSelf, menu.Traffic[1].activeSelf, menu.HeliList[0].activeSelf, menu.HeliList[1].activeSelf,
        menu.Bike1[0].activeSelf, menu.Bike1[1].activeSelf, menu.Bike2[0].activeSelf, menu.Bike2[1].activeSelf,
    };

    /// <summary>
    /// The two layouts are exact opposites, so flipping every flag turns one into the other.
    /// </summary>
    static readonly bool[] FirstSets = { true, false, true, false, true, true, false, false };
    static readonly bool[] SecondSets = { false, true, false, true, false, false, true, true };

    /// <summary>A scene whose file held the other layout, no barrier and muted music.</summary>
    static void Swapped(LevelScene s)
    {
        // After this flip, a layout check can only pass if start-up rewrites the flags.
        foreach (GameObject[] set in new[] { s.menu.Traffic, s.menu.HeliList, s.menu.Bike1, s.menu.Bike2 })
            foreach (GameObject go in set)
                go.SetActive(!go.activeSelf);
        s.menu.Barrier.SetActive(false);
        s.menu.GameMusic[0].mute = s.menu.GameMusic[1].mute = true;
    }

    /// <summary>
    /// The tag lets tests count live copies with FindGameObjectsWithTag.
    /// </summary>
    static T Prefab<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        return prefab.AddComponent<T>();
    }

    [Fact]
    public void LevelLayoutFollowsMenuCountWithTheBarrierOnlyAtLevel2()
    {
        // Starting from the swapped file, level 2 still gets the first layout, the barrier back on
        // and the music unmuted.
        Gameplay_Menu2 menu = Level(2, Swapped).menu;
        Assert.Equal(FirstSets, Layout(menu));
        Assert.True(menu.Barrier.activeSelf);
        Assert.False(menu.GameMusic[0].mute || menu.GameMusic[1].mute);
        menu = Level(4).menu;
        Assert.Equal(SecondSets, Layout(menu));
        Assert.False(menu.Barrier.activeSelf);
        // Level 1 gets the second layout, the same as level 4, so the layout follows the count and
        // not only the scene index.
        menu = Level(1, Swapped).menu;
        Assert.Equal(SecondSets, Layout(menu));
    }

    [Fact]
    public void FailAndCompleteStopTheLevel()
    {
        // Each outcome runs on its own fresh level 1.
        foreach (bool fail in new[] { true, false })
        {
            Gameplay_Menu2 menu = Level(1).menu;
            menu.gameObject.SendMessage(fail ? "Fail" : "Complete");
            Assert.True(menu.GameMusic[0].mute && menu.GameMusic[1].mute);
            Assert.False(menu.PauseBtn.activeSelf || menu.BikeGui[0].enabled || menu.BikeGui[1].enabled);
            Assert.Equal(0, Time.timeScale);
            // Only the panel matching the outcome is shown.
            Assert.Equal(fail, menu.LevelFailed.activeSelf);
            Assert.Equal(!fail, menu.LevelComplete.activeSelf);
        }
    }

    [Fact]
    public void PauseMenuPausesResumesAndLoadsScenes()
    {
        Gameplay_Menu2 menu = Level(3).menu;
        menu.Pause();
        Assert.True(menu.PauseMenu.activeSelf);
        // One assert covers both time scale and listener volume: the sum is 0 when paused and 2
        // after resuming.
        Assert.Equal(0, Time.timeScale + AudioListener.volume);
        menu.Resume();
        Assert.False(menu.PauseMenu.activeSelf);
        Assert.Equal(2, Time.timeScale + AudioListener.volume);

        menu.Fail();
        menu.Restart();
        // Restart takes effect on this frame, after which the old menu is destroyed.
        Engine.Frame();
        Assert.False(menu);
        // The canvas tag finds the menu of the newly built scene.
        menu = GameObject.FindWithTag("canvas").GetComponent<Gameplay_Menu2>();
        // Restarting level 3 reloads scene 2 with the count unchanged and time running.
        Assert.Equal((2, 3, 1f), (Application.loadedLevel, Menu.count, Time.timeScale));
        // Level(3) registered only scene 2, and Next needs scene 3 for level 4.
        Engine.Scenes[3] = () => new LevelScene(3);
        menu.Complete();
        menu.Next();
        // Next restores time at once, before the load frame runs.
        Assert.Equal(1, Time.timeScale);
        Engine.Frame();
        // The count goes from 3 to 4, and the even level loads scene 3.
        Assert.Equal((3, 4), (Application.loadedLevel, Menu.count));
        menu = GameObject.FindWithTag("canvas").GetComponent<Gameplay_Menu2>();
        Assert.Equal(SecondSets, Layout(menu));
        menu.Pause();
        // Home works from the pause menu, loads scene 1 and restarts time.
        menu.Home();
        Engine.Frame();
        Assert.Equal((1, 1f), (Application.loadedLevel, Time.timeScale));
    }

    /// <summary>Puts the riding bike the given distance before the finish line, facing it.</summary>
    static void Before(LevelScene s, float distance)
    {
        // The bike is placed on the z axis, distance past 0.5. LookRotation along -z points it
        // back toward smaller z.
        s.bikeA.transform.position = new Vector3(LevelScene.Radius, 0, 0.5f + distance);
        s.bikeA.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
    }

    [Fact]
    public void FinishLineCrossingCompletesLevel1()
    {
        // At 8 the crossing is seen in the first frame, and level 1 completes at once.
        LevelScene s = Level(1, level => Before(level, 8));
        Assert.True(s.menu.LevelComplete.activeSelf);
    }

    [Fact]
    public void LapsCountOneCrossingPer5SecondsWithThePolesHiddenUntilTheirCount()
    {
        LevelScene s = Level(3, level => Before(level, 12));
        Assert.All(s.poles, pole => Assert.False(pole.enabled));
        // At 12 no crossing counts yet.
        Assert.Equal(0, RaycastColliders.count);
        Before(s, 8);
        Engine.Frame();
        Assert.Equal(1, RaycastColliders.count);
        // Still in range at 4.9 s, the bike adds no second crossing. Another 0.2 s passes the 5
        // second gap and the count reaches 2, which completes level 3.
        Engine.Run(4.9f);
        Assert.Equal(1, RaycastColliders.count);
        Engine.Run(0.2f);
        Assert.Equal(2, RaycastColliders.count);
        Assert.True(s.menu.LevelComplete.activeSelf);
        Assert.All(s.poles, pole => Assert.False(pole.enabled));
        // Once resumed and more than 5 seconds on, every pole is enabled.
        s.menu.Resume();
        Engine.Run(5.1f);
        Assert.All(s.poles, pole => Assert.True(pole.enabled));

        // With the tag removed from the finish, a bike at 8 counts nothing, and the count reads 0
        // on this new load.
        Level(3, level => { Before(level, 8); GameObject.FindWithTag("finish").tag = "Untagged"; });
        Assert.Equal(0, RaycastColliders.count);
    }

    [Fact]
    public void FireParticlesFailTheLevelAndOthersPass()
    {
        LevelScene s = Level(1);
        // Only a particle object tagged fire fails the level.
        s.bikeA.SendMessage("OnParticleCollision", new GameObject("Dust"));
        Assert.False(s.menu.LevelFailed.activeSelf);
        s.bikeA.SendMessage("OnParticleCollision", new GameObject("Fire") { tag = "fire" });
        Assert.True(s.menu.LevelFailed.activeSelf);
    }

    [Fact]
    public void ParticleHittingTheBikeFreezesTimeAndShowsFail()
    {
        GameOverLogic logic = null;
        // The Fail panel starts hidden so the test can see when it is shown.
        Load(2, () => { logic = LevelScene.Add<GameOverLogic>("Flames"); logic.Fail = new GameObject("Fail"); logic.Fail.SetActive(false); });
        logic.gameObject.SendMessage("OnParticleCollision", new GameObject("Rock"));
        Engine.Frame();
        Assert.False(logic.Fail.activeSelf);
        logic.gameObject.SendMessage("OnParticleCollision", new GameObject("Bike") { tag = "Bike" });
        // A particle from a Bike-tagged object shows nothing yet. The panel and the zero time
        // scale appear only after the next frame.
        Assert.False(logic.Fail.activeSelf);
        Engine.Frame();
        Assert.True(logic.Fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LauncherLaunchesAfterItsDelayAndAgainOnlyOnceAMissileGoes()
    {
        Menu.count = 1;
        MissileLauncher launcher = null;
        AudioSource sound = null;
        Load(2, () =>
        {
            launcher = LevelScene.Add<MissileLauncher>("MissileLauncher");
            sound = launcher.gameObject.AddComponent<AudioSource>();
            launcher.launchSound = new AudioClip();
            launcher.blastSound = new AudioClip();
            launcher.missile = Prefab<Rigidbody>("Missile", "missile");
            launcher.missile.gameObject.AddComponent<MissileAttack>();
            // A missile of an earlier scene that went on unload has left the flag set.
            MissileAttack.MissileInactive = false;
        });
        // The first launch comes between 9.9 and 10.1 seconds, not before.
        Engine.Run(9.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Assert.False(sound.isPlaying);
        Engine.Run(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("missile"));
        // The launch sound plays at volume 0.3.
        Assert.Equal((launcher.launchSound, 0.3f, true), (sound.clip, sound.volume, sound.isPlaying));
        // By 11.4 seconds the missile is gone, and the clip is now the blast sound at full volume.
        Engine.Run(1.3f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Assert.Equal((launcher.blastSound, 1f), (sound.clip, sound.volume));
        // The next launch does not come within 9.6 more seconds, but does within a further 0.5.
        Engine.Run(9.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Engine.Run(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("missile"));
    }

    [Fact]
    public void MissileHomesOnTheHitPointAndBurnsWhereItHits()
    {
        Menu.count = 1;
        // The missile homes on this static point, so it must be set before the load.
        BikeFollow.HitPoint = new Vector3(0, 0, 10);
        Rigidbody missile = null;
        GameObject bike = null;
        Load(2, () =>
        {
            missile = Prefab<Rigidbody>("Missile");
            missile.gameObject.AddComponent<MissileAttack>().Fire = Engine.Prefab("Fire");
            bike = new GameObject("Bike") { tag = "Bike" };
            bike.transform.position = new Vector3(10, 0, 0);
        });
        // Instantiate returns Object, so the cast gets the body back.
        GameObject shot = ((Rigidbody)Object.Instantiate(missile, Vector3.zero, Quaternion.identity)).gameObject;
        Engine.Run(0.1f);
        Vector3 hit = shot.transform.position;
        // After 0.1 s the missile has moved along z toward (0, 0, 10), with x still 0.
        Assert.True(hit.x == 0 && hit.z > 1);
        // Hitting the Bike-tagged object removes the missile on the next frame and spawns Fire
        // where it was.
        shot.SendMessage("OnCollisionEnter", new Collision { gameObject = bike });
        Engine.Frame();
        Assert.False(shot);
        GameObject fire = GameObject.Find("Fire(Clone)");
        Assert.Equal(hit.z, fire.transform.position.z);
        // The fire lasts between 1.9 and 2.1 seconds.
        Engine.Run(1.9f);
        Assert.True(fire);
        Engine.Run(0.2f);
        Assert.False(fire);

        // At count 10 the missile heads along +x toward the bike at (10, 0, 0) instead of the hit
        // point. It also goes by itself between 1.2 and 1.4 seconds.
        Menu.count = 10;
        shot = ((Rigidbody)Object.Instantiate(missile, Vector3.zero, Quaternion.identity)).gameObject;
        Engine.Run(1.2f);
        Assert.True(shot.transform.position.x > 1 && shot.transform.position.z == 0);
        Engine.Run(0.2f);
        Assert.False(shot);
    }

    [Fact]
    public void Missile2HomesOnTheNearestBikeAndGoesOnAnyCollision()
    {
        Rigidbody missile = null;
        Load(2, () =>
        {
            missile = Prefab<Rigidbody>("Missile2");
            missile.gameObject.AddComponent<MissileAttack2>();
            // The bike at (0, 0, -10) is nearer than the one 30 away, so the missile should head
            // along -z.
            new GameObject("Bike") { tag = "Bike" }.transform.position = new Vector3(30, 0, 0);
            new GameObject("Bike") { tag = "Bike" }.transform.position = new Vector3(0, 0, -10);
        });
        GameObject shot = ((Rigidbody)Object.Instantiate(missile, Vector3.zero, Quaternion.identity)).gameObject;
        Engine.Run(0.2f);
        Assert.True(shot.transform.position.z < -1 && shot.transform.position.x == 0);
        // With no collision, the missile is gone within 1.6 seconds of firing.
        Engine.Run(1.4f);
        Assert.False(shot);

        shot = ((Rigidbody)Object.Instantiate(missile, Vector3.zero, Quaternion.identity)).gameObject;
        Engine.Frame();
        // An untagged wall is enough to remove the missile.
        shot.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Wall") });
        Engine.Frame();
        Assert.False(shot);
    }

    [Fact]
    public void HelicopterKeepsItsOffsetPublishesTheHitPointSteersAndFires()
    {
        // The hill flag stays off so the helicopter moves.
        HurdleAvoidance.hill = false;
        LevelScene s = Level(1);
        Transform heli = s.menu.HeliList[0].transform;
        // The hit point is published as the bike's position on the first frame.
        Assert.Equal(s.bikeA.transform.position, BikeFollow.HitPoint);
        // Positions are compared as text, so both sides are formatted the same way. The helicopter
        // has already left its scene position.
        Assert.NotEqual(new Vector3(-20, 12, 50).ToString(), heli.position.ToString());
        s.bikeA.transform.position = new Vector3(5, 0, 50);
        Engine.Run(0.3f);
        // The start offset (20, -12, 0) from the heli to the bike, turned by the bike's 90 degree yaw.
        Assert.Equal(new Vector3(5, 12, 70).ToString(), heli.position.ToString());
        // The helicopter faces the bike to within a dot product of 0.999.
        Assert.True(Vector3.Dot(heli.forward, (s.bikeA.transform.position - heli.position).normalized) > 0.999f);
        // On a hill the helicopter holds its position for the frame.
        HurdleAvoidance.hill = true;
        Engine.Frame();
        Assert.Equal(new Vector3(5, 12, 70).ToString(), heli.position.ToString());
        HurdleAvoidance.hill = false;
        // The first rocket appears between these two runs, about 5 seconds after the load.
        Engine.Run(4.6f);
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Rocket(Clone)"));

        foreach (HeliCount hc in new[] { HeliCount.Second, HeliCount.Third })
        {
            s = Level(2, level => level.menu.HeliList[0].GetComponent<BikeFollow>().hc = hc);
            // With hc set to Second the helicopter has left its scene position after the first
            // frame; with Third it has not.
            Assert.Equal(hc == HeliCount.Second, s.menu.HeliList[0].transform.position.ToString() != new Vector3(-20, 12, 50).ToString());
        }
    }

    [Fact]
    public void ProjectileHelicopterSteersUnlessOnAHillAndFiresEvery2Seconds()
    {
        ProjectileTesting heli = null;
        // Set during the load so the first frame does no steering, and the helicopter stays at the
        // origin.
        HurdleAvoidance.hill = true;
        Load(2, () =>
        {
            heli = LevelScene.Add<ProjectileTesting>("Helicopter");
            heli.shooter = heli.transform;
            heli.target = LevelScene.Add<Transform>("Bike");
            heli.target.position = new Vector3(50, 0, 0);
            heli.Rocket = Prefab<Rigidbody>("Rocket");
        });
        Assert.Equal(Vector3.zero.ToString(), heli.transform.position.ToString());
        HurdleAvoidance.hill = false;
        Engine.Run(0.1f);
        // Once the hill is gone, it turns toward the target on +x.
        Assert.True(heli.transform.forward.x > 0);
        // The first rocket comes between 1.9 and 2.0 seconds.
        Engine.Run(1.8f);
        Assert.Null(GameObject.Find("Rocket(Clone)"));
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("Rocket(Clone)"));
    }

    [Fact]
    public void InterceptTimeTakesTheFirstPositiveRootAndZeroWithoutOne()
    {
        Vector3 at = new Vector3(10, 0, 0);
        Assert.Equal(0, ProjectileTesting.FirstOrderInterceptTime(10, at, Vector3.zero));
        // The expected values are roots of |P + V t| = speed·t. For V = (0, 20, 0), 100 + 400t² =
        // 100t² has no real root. For V = (20, 0, 0), 10 + 20t = ±10t gives -1 and -1/3, none
        // positive, so both give 0.
        Assert.Equal(0, ProjectileTesting.FirstOrderInterceptTime(10, at, new Vector3(0, 20, 0)));
        Assert.Equal(0, ProjectileTesting.FirstOrderInterceptTime(10, at, new Vector3(20, 0, 0)));
        // With V = (-20, 0, 0), 10 - 20t = ±10t gives 1/3 and 1, and the first is taken. With V =
        // (1, 0, 0) the roots are 10/9 and -10/11.
        Assert.Equal(1 / 3f, ProjectileTesting.FirstOrderInterceptTime(10, at, new Vector3(-20, 0, 0)), 4);
        Assert.Equal(10 / 9f, ProjectileTesting.FirstOrderInterceptTime(10, at, new Vector3(1, 0, 0)), 4);
        // The intercept point is the target's position after 1/3 s: 10 - 20·(1/3) = 10/3 on x.
        Assert.Equal(10 / 3f, ProjectileTesting.FirstOrderIntercept(Vector3.zero, Vector3.zero, 10, at, new Vector3(-20, 0, 0)).x, 4);
    }

    static void LevelClearButtons<T>(params int[] scenes) where T : MonoBehaviour, new()
    {
        for (int button = 0; button < 3; button++)
        {
            T screen = null;
            Load(9, () =>
            {
                screen = LevelScene.Add<T>("LevelEnd");
                // Three custom styles, one for each button.
                LevelScene.Serialize(screen, "GUISkin", new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } });
                LevelScene.Serialize(screen, "LevelClear", new Texture2D());
            });
            Assert.True(level_A.pauseButton);
            // Tap heights run 0.33, 0.45 and 0.57 of the screen height; on a 720-high screen that
            // is 237.6, 324 and 410.4.
            Engine.Tap(Screen.width / 2f, Screen.height * (0.33f + 0.12f * button));
            Engine.Run(0.1f);
            // Before the bike arrives, a tap loads nothing.
            Assert.Equal(9, Application.loadedLevel);
            // The bike entering the trigger hides the pause button and stops time.
            screen.gameObject.SendMessage("OnTriggerEnter", LevelScene.Add<Collider>("Bike"));
            Assert.Equal((false, 0f), (level_A.pauseButton, Time.timeScale));
            Engine.Tap(Screen.width / 2f, Screen.height * (0.33f + 0.12f * button));
            // Time is stopped, yet the tap on the level-clear screen still loads the button's
            // scene and restores time.
            Engine.Run(0.04f);
            Assert.Equal((scenes[button], 1f), (Application.loadedLevel, Time.timeScale));
        }
    }

    [Fact]
    public void LevelClearScreensRestartGoOnOrReturnToTheMenu()
    {
        // Each screen's buttons lead to two scenes that rise one step per screen, and the third
        // button always leads to scene 2.
        LevelClearButtons<level_A>(3, 4, 2);
        LevelClearButtons<level_b>(4, 5, 2);
        LevelClearButtons<level_C>(5, 6, 2);
        LevelClearButtons<level_D>(6, 7, 2);
        level_E last = null;
        // level_E has no GUI fields: entering its trigger loads scene 1 on the next frame.
        Load(9, () => last = LevelScene.Add<level_E>("LevelEnd"));
        Assert.True(level_A.pauseButton);
        last.gameObject.SendMessage("OnTriggerEnter", LevelScene.Add<Collider>("Bike"));
        Engine.Frame();
        Assert.Equal((1, false), (Application.loadedLevel, level_A.pauseButton));
    }

    [Fact]
    public void RoadSurfaceGetsItsOwnMaterialWithTheMarkersOpacity()
    {
        // Material type 0 and 1 choose these two resource names.
        foreach ((int type, string name) in new[] { (0, "surfaceMaterial"), (1, "surfaceAlphaMaterial") })
        {
            Renderer surface = null;
            Load(2, () =>
            {
                MarkerScript marker = LevelScene.Add<MarkerScript>("Marker");
                marker.objectScript = new RoadSettings { materialType = type, surfaceOpacity = 0.4f };
                surface = LevelScene.Add<Renderer>("Surface");
                surface.gameObject.AddComponent<SurfaceScript>();
                surface.transform.parent = marker.transform;
            });
            // The surface gets a clone at the marker's opacity of 0.4.
            Assert.Equal((name + "(Clone)", 0.4f), (surface.sharedMaterial.name, surface.sharedMaterial.color.a));
            // Resources.Load keeps one object per path, so this reads the asset the clone came
            // from, and its alpha is still 1.
            Assert.Equal(1, ((Material)Resources.Load(name, typeof(Material))).color.a);
        }
    }

    [Fact]
    public void SmallPartsPublishThePositionDropTheBodyAndTurnOff()
    {
        RightCube cube = null;
        GameObject car = null;
        GSDRoad road = null;
        Load(2, () =>
        {
            cube = LevelScene.Add<RightCube>("RightCube");
            cube.transform.position = new Vector3(1, 2, 3);
            car = new GameObject("Car");
            car.AddComponent<Rigidbody>();
            car.AddComponent<GSDRigidBody>();
            road = LevelScene.Add<GSDRoad>("Road");
        });
        // On the first frame, the cube publishes its position, the car loses its Rigidbody and the
        // road disables itself.
        Assert.Equal(cube.transform.position, RightCube.pos);
        Assert.Null(car.GetComponent<Rigidbody>());
        Assert.False(road.enabled);
    }
}
