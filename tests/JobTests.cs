/*
 * Plays the game end to end by sending text commands to Host.Command ("click", "down", "up",
 * "wait", "drive", "turn") and then checking PlayerPrefs, objects found by name, component fields
 * and rigidbody velocities. The constructor resets Engine with a new temporary file, registers the
 * scenes and loads Menu before every test. The Do, Find, TextOf, Cars and Velocity helpers hide
 * the lookups. The assembly attribute runs tests one at a time, because they share Engine,
 * PlayerPrefs and static fields such as RMCSmoothFollow.target.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.PositionSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, played as the example plays it: its scenes and its commands, from empty PlayerPrefs.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new JobTests for each test, so every test starts in the Menu scene right
    /// after its own Engine.Reset.
    /// </summary>
    public JobTests()
    {
        Engine.Reset(Path.GetTempFileName());
        Scenes.Register();
        Engine.Load("Menu");
    }

    /// <summary>
    /// Commands run strictly in the order given, each one through Host.Command before the next
    /// starts, so a "wait" sees the effect of every command before it.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Reads the Text on the named object, or else the Text on its first child (for a label under a
    /// button). A missing object throws a NullReferenceException instead of failing an assertion.
    /// </summary>
    static string TextOf(string name) => (Find(name).GetComponent<Text>() ?? Find(name).transform.GetChild(0).GetComponent<Text>()).text;
    /// <summary>
    /// The order comes from GameController.selectedCars, and the player is not always at index 0:
    /// after currentCarIndex is set to 2, Cars[2] is the player.
    /// </summary>
    static GameObject[] Cars => Object.FindObjectOfType<GameController>().selectedCars;
    static Vector3 Velocity(int car) => Cars[car].GetComponent<Rigidbody>().velocity;

    /// <summary>Starts Level1 and waits until just after GO.</summary>
    static void RaceFromGo(string level = "Level1") => Do("click MainMenu SelectLevel " + level, "wait 3.1");

    [Fact]
    public void MenuSwitchesScreensWithSoundOnAndLoadsTheLevel()
    {
        Assert.True(Find("MenuScreen") && !Find("LevelScreen") && !Find("CarScreen"));
        // With empty prefs the Sound setting already reads 1, and only the SoundOn button is
        // present.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Find("SoundOn") && !Find("SoundOff"));
        Do("click MainMenu Level");
        Assert.True(Find("LevelScreen") && !Find("MenuScreen"));
        Do("click MainMenu Car");
        Assert.True(Find("CarScreen") && !Find("LevelScreen"));
        // Picking a level from the menu loads it at once: MainMenu is gone, and the level's
        // FinishDestroy reports index 5 for Level4.
        Do("click MainMenu SelectLevel Level4");
        Assert.Equal(5, Object.FindObjectOfType<FinishDestroy>().index);
        Assert.Null(Find("MainMenu"));
    }

    [Fact]
    public void GarageBrowsesPricesAndOwnedCarsWithinTheEightAndOrbits()
    {
        // Owning car3 makes the car reached by the Previous click and two Next clicks below show
        // price 0 and the Agree button instead of Accept.
        PlayerPrefs.SetInt("car3", 1);
        Do("click MainMenu Car");
        Assert.Equal("0", TextOf("PriceTag"));
        Do("click Pivot SelectCarPrevious");
        Assert.Equal("0", TextOf("PriceTag"));
        Assert.NotNull(Find("Car3(Clone)"));
        Do("click Pivot SelectCarNext");
        Assert.Equal("8000", TextOf("PriceTag"));
        Assert.True(Find("Accept") && !Find("Agree"));
        Do("click Pivot SelectCarNext");
        Assert.Equal("0", TextOf("PriceTag"));
        Assert.True(Find("Agree") && !Find("Accept"));
        for (int i = 0; i < 6; i++) Do("click Pivot SelectCarNext");
        Assert.Equal("60000", TextOf("PriceTag"));
        Assert.NotNull(Find("Car2(Clone)"));
        Assert.Null(Find("Car4(Clone)"));
        Do("click MainMenu Menu", "click MainMenu Car");
        Assert.Null(Find("Car2(Clone)"));
        // Going back to the menu and into the garage again must leave exactly one CarSelection on
        // Pivot, not one per visit.
        Assert.Single(Find("Pivot").GetComponents<CarSelection>());

        var camera = Find("MainCamera").transform;
        var before = camera.position;
        Do("wait 1");
        Assert.True(Vector3.Distance(before, camera.position) > 1);
        // Precision 3 rounds both values to three decimals, so the camera must stay 8.000 from
        // Pivot while having moved over 1 unit in that second, which means it circles Pivot.
        Assert.Equal(8, Vector3.Distance(camera.position, Find("Pivot").transform.position), 3);
    }

    [Fact]
    public void AcceptBuysTheShownCarOrShowsTheToastAndChargesNothing()
    {
        PlayerPrefs.SetInt("MyMoney", 10000);
        // The second car costs 8000, so 10000 becomes 2000, car2 is stored as owned and Agree
        // replaces Accept.
        Do("click MainMenu Car", "click Pivot SelectCarNext", "click Accept Accept");
        Assert.Equal(2000, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.True(Find("Agree") && !Find("Accept"));
        // With 2000 left the next car is not bought: money and car3 stay unchanged and a Toast
        // shows, which is gone 2.5 s later.
        Do("click Pivot SelectCarNext", "click Accept Accept");
        Assert.Equal(2000, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("car3"));
        Assert.NotNull(Find("Toast"));
        Do("wait 2.5");
        Assert.Null(Find("Toast"));
    }

    [Fact]
    public void AgreeStoresTheShownCarOnEveryVisitAndTheRaceGivesItToThePlayer()
    {
        PlayerPrefs.SetInt("car2", 1);
        PlayerPrefs.SetInt("car3", 1);
        // Each Agree stores the index of the car on show, which is 1 here and 2 after the second
        // visit, and each one opens the level screen.
        Do("click MainMenu Car", "click Pivot SelectCarNext", "click Agree Agree");
        Assert.Equal(1, PlayerPrefs.GetInt("currentCarIndex"));
        Assert.NotNull(Find("LevelScreen"));
        Do("click MainMenu Car", "click Pivot SelectCarNext", "click Pivot SelectCarNext", "click Agree Agree");
        Assert.Equal(2, PlayerPrefs.GetInt("currentCarIndex"));
        // The short wait lets the level's frames run. The car at the stored index 2 is then the
        // player by name and mySelf, and the camera follows it.
        Do("click MainMenu SelectLevel Level1", "wait 0.1");
        Assert.Equal("Player", Cars[2].GetComponent<RCC_CarControllerV3>().mySelf);
        Assert.Equal(Cars[2].transform, RMCSmoothFollow.target);
        Assert.Equal("Player", Cars[2].name);
    }

    [Fact]
    public void SoundSwitchIsReadBackByTheRace()
    {
        // Turning sound off sets Sound to 0 and pauses AudioListener. Level1 then shows the same
        // SoundOff button, and its SoundOn click reverses all three effects.
        Do("click SoundOn SoundOff");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioListener.pause);
        Assert.True(Find("SoundOff") && !Find("SoundOn"));
        Do("click MainMenu SelectLevel Level1");
        Assert.True(Find("SoundOff") && !Find("SoundOn"));
        Do("click SoundOff SoundOn");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(AudioListener.pause);
        Assert.True(Find("SoundOn") && !Find("SoundOff"));
    }

    [Fact]
    public void RaceCountsDownFreesTheCarsAtGoAndRunsTheTimer()
    {
        Do("click MainMenu SelectLevel Level1", "wait 0.1");
        var player = Cars[0];
        Assert.False(player.GetComponent<RCC_CarControllerV3>().AIController);
        Assert.Null(player.GetComponent<RCC_AICarController>());
        Assert.NotNull(Cars[1].GetComponent<RCC_AICarController>());
        // At 0.1 s the countdown reads 3 and no car can be controlled. It reads 2 at 1.1 s and
        // GO..!! at 3.1 s, when every car is freed.
        Assert.Equal("3", TextOf("Countdown"));
        Assert.All(Cars, c => Assert.False(c.GetComponent<RCC_CarControllerV3>().canControl));
        Do("wait 1");
        Assert.Equal("2", TextOf("Countdown"));
        Do("wait 2");
        Assert.Equal("GO..!!", TextOf("Countdown"));
        Assert.All(Cars, c => Assert.True(c.GetComponent<RCC_CarControllerV3>().canControl));
        Do("wait 2.1", "drive 0 10", "wait 1");
        Assert.Null(Find("Countdown"));
        // About 3.2 s have passed since GO (2.1 + 1 plus the 0.1 past it), so the timer reads "00
        // : 03".
        Assert.Equal("00 : 03", TextOf("BackgroundTimer"));
        Assert.Equal(30, player.transform.position.z, 1);
    }

    [Fact]
    public void ControlModeIsSavedAndAppliedAtTheNextRace()
    {
        RaceFromGo();
        // ChangeControl and ControlPanel swap places. Choosing Tilt stores MyControl 1, and
        // loading Level2 directly shows that the next level's buttons read it back.
        Do("down ChangeControl");
        Assert.True(Find("ControlPanel") && !Find("ChangeControl"));
        Do("down Tilt");
        Assert.Equal(1, PlayerPrefs.GetInt("MyControl"));
        Assert.True(Find("ChangeControl") && !Find("ControlPanel"));
        Engine.Load("Level2");
        Assert.Equal(1, Find("Canvas").GetComponent<RCC_MobileButtons>().controllerType);
    }

    [Fact]
    public void PickupsBoostShieldFillTheTwoSlotsInOrderAndArmTheAI()
    {
        RaceFromGo();
        var booster = Find("Booster").transform.rotation;
        // Driving car 0 at 40 for 0.8 s changes the Booster's rotation, lights the Flame, leaves
        // the car at 55 along z and turns its Shield on.
        Do("drive 0 40", "wait 0.8");
        Assert.NotEqual(booster, Find("Booster").transform.rotation);
        Assert.True(Cars[0].transform.Find("Flame").gameObject.activeSelf);
        Assert.Equal(55, Velocity(0).z, 1);
        Assert.True(Cars[0].transform.Find("Shield").gameObject.activeSelf);
        Do("wait 1");
        // One second later both weapon slots hold 1. Slot 1 shows ShockWave1 and slot 2 shows
        // Missile2, and neither homing button is shown.
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon1isActive"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon2isActive"));
        Assert.NotNull(Find("ShockWave1"));
        Assert.NotNull(Find("Missile2"));
        Assert.Null(Find("HommingMissile1"));
        Assert.Null(Find("HommingMissile2"));
        // The Shield is still on 0.8 s after the pickup and off 4 s after the checks above.
        Do("wait 4");
        Assert.False(Cars[0].transform.Find("Shield").gameObject.activeSelf);

        // Driving AI car 7 the same way sets both of its AI weapon flags, and within 2.5 s a
        // HommingMissileAI clone is in the scene.
        Do("drive 7 40", "wait 2.5");
        Assert.True(Cars[7].GetComponent<FireSpecialAI>().isActive);
        Assert.True(Cars[7].GetComponent<MissileAI>().isActive);
        Assert.NotNull(Find("HommingMissileAI(Clone)"));
    }

    [Fact]
    public void PlayerGunFiresOnTheSliderReloadsAndPushesTheCarItHits()
    {
        RaceFromGo();
        // Car 1 is placed at (-6.5, 0, 27.5), where the player's shots are expected to reach it.
        Cars[1].transform.position = new Vector3(-6.5f, 0, 27.5f);
        Do("down Fire", "wait 0.5");
        Assert.True(Velocity(1).z > 0);
        Assert.Equal(Vector3.zero, Velocity(0));
        var ammo = Find("Ammo").GetComponent<Slider>();
        // Holding fire for 0.5 s takes the slider from 30 to between 20 and 26. About 16 s after
        // release it is back at 30.
        Assert.InRange(ammo.value, 20, 26);
        Do("up Fire", "wait 16");
        Assert.Equal(30, ammo.value);
    }

    [Fact]
    public void PlayerSpecialsFireFreeTheirSlotsAndPushTargetsButNotTheShooterOrAShield()
    {
        RaceFromGo();
        foreach (var button in new[] { "ShockWave1", "Missile2" })
        {
            // button[^1] is the last character, so "ShockWave1" arms Weapon1isActive and the child
            // of the object tagged Weapon1, and "Missile2" does the same for slot 2.
            PlayerPrefs.SetInt("Weapon" + button[^1] + "isActive", 1);
            GameObject.FindGameObjectWithTag("Weapon" + button[^1]).transform.Find(button).gameObject.SetActive(true);
        }
        // Car 2's shield is on, so the shockwave pushes car 1 along +x while car 2 and the
        // shooter, car 0, keep zero velocity.
        Cars[2].transform.Find("Shield").gameObject.SetActive(true);
        Do("down ShockWave1");
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon1isActive"));
        Assert.Null(Find("ShockWave1"));
        Assert.True(Velocity(1).x > 0);
        Assert.Equal(Vector3.zero, Velocity(2));
        Assert.Equal(Vector3.zero, Velocity(0));

        // The straight missile's blast reaches back to the shooter, 4 away, and spares it.
        Cars[1].transform.position = new Vector3(-7, 0, 25);
        // The push from the shockwave is cleared here, so the z check below measures only the
        // missile's push.
        Cars[1].GetComponent<Rigidbody>().velocity = Vector3.zero;
        Do("down Missile2");
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon2isActive"));
        Assert.True(Velocity(1).z > 0);
        Assert.True(Cars[1].transform.Find("Impact").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Vector3.zero, Velocity(0));

        Cars[1].GetComponent<Rigidbody>().velocity = Vector3.zero;
        Cars[5].transform.position = new Vector3(3, 0, 60);
        Do("wait 0.1");
        // FireMissile(1) is called directly on the player's launcher. Car 5 is placed at (3, 0,
        // 60) and, within 4 s, is moving and the missile is gone.
        Cars[0].transform.Find("MissileSpawn").GetComponent<MissileLauncherPlayer>().FireMissile(1);
        Do("wait 4");
        Assert.True(Velocity(5).sqrMagnitude > 0);
        Assert.Null(Find("HommingMissilePlayer(Clone)"));
    }

    [Fact]
    public void AIWeaponsFireAtCarsInReach()
    {
        RaceFromGo();
        // Car 5 leads, so the homing missile chases it; car 7's gun has car 6 ahead in its ray.
        Cars[5].transform.position = new Vector3(3, 0, 70);
        Cars[6].transform.position = new Vector3(6.5f, 0, 32.5f);
        var launcher = Cars[2].transform.Find("MissileSpawn").GetComponent<MissileLauncherAI>();
        launcher.isActive = true;
        Do("wait 0.1");
        // Setting isActive makes the launcher on car 2 fire once within 0.1 s and clear the flag.
        // The missile hits car 5 and is gone within 6 s.
        Assert.False(launcher.isActive);
        Assert.NotNull(Find("HommingMissileAI(Clone)"));
        Do("wait 6");
        Assert.Null(Find("HommingMissileAI(Clone)"));
        Assert.True(Velocity(5).sqrMagnitude > 0);

        Cars[4].transform.position = new Vector3(-1, 0, 29);
        // Car 3's straight missile fires at car 4, placed at (-1, 0, 29), and pushes it along +z
        // within 0.2 s.
        Cars[3].GetComponent<MissileAI>().isActive = true;
        Do("wait 0.2");
        Assert.False(Cars[3].GetComponent<MissileAI>().isActive);
        Assert.True(Velocity(4).z > 0);

        // The AI guns hold fire for the first 10 s of the race.
        Assert.Equal(Vector3.zero, Velocity(6));
        // By now 9.4 s have passed since the level loaded (3.1 + 0.1 + 6 + 0.2), and 10.2 s after
        // this wait, so the AI gun has begun to fire. It pushes car 6 but not car 7, the car that
        // fired.
        Do("wait 0.8");
        Assert.True(Velocity(6).z > 0);
        Assert.Equal(Vector3.zero, Velocity(7));

        var shockwave = Cars[1].GetComponent<FireSpecialAI>();
        // Car 1's shockwave pushes the player along -x and leaves car 1 itself still.
        shockwave.isActive = true;
        Do("wait 0.1");
        Assert.False(shockwave.isActive);
        Assert.True(Velocity(0).x < 0);
        Assert.Equal(Vector3.zero, Velocity(1));
    }

    [Fact]
    public void PositionsAreRankedFromTheWallsWithTheLeaderTaggedAndThePlayersPlaceShown()
    {
        RaceFromGo();
        var walls = Find("Walls").transform;
        // The five Walls children carry wallIndex 1 to 5 in child order, and only the last one has
        // the FinishLine in this race without laps.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Enumerable.Range(0, walls.childCount).Select(i => walls.GetChild(i).GetComponent<RoadWall>().wallIndex));
        Assert.NotNull(walls.GetChild(4).GetComponent<FinishLine>());
        // Car 3 at 100 passes the first wall ahead of car 0 at 60. Car 3 gets tag "1", the player
        // keeps tag "Player" and sees position 2, and the list begins "1", "Player", "Others".
        Do("drive 3 100", "drive 0 60", "wait 1.5");
        Assert.Equal(1, Cars[3].GetComponent<CarHandler>().getLastPtIndex());
        Assert.Equal("1", Cars[3].tag);
        Assert.Equal("Player", Cars[0].tag);
        Assert.Equal("2", TextOf("Position"));
        Assert.Equal(new[] { "1", "Player", "Others" }, Object.FindObjectOfType<RoadPositionSystem>().GetPositionsList().Take(3));
    }

    [Fact]
    public void LapRaceCountsEachFullLapUpToTheNumberOfLapsAndRanksLapsFirst()
    {
        Do("click MainMenu SelectLevel Level1");
        var system = Object.FindObjectOfType<RoadPositionSystem>();
        // isLap and numbersOfLaps are set before the first frame runs, and the FinishLine is then
        // on the first wall instead of the fifth.
        system.isLap = true;
        system.numbersOfLaps = 2;
        Do("wait 0.1");
        Assert.NotNull(Find("Walls").transform.GetChild(0).GetComponent<FinishLine>());
        var laps = Cars[5].GetComponent<CarHandler>();
        // Places the car just before, on and just past each wall for 0.02 s each. Wall 1, for
        // example, gives z = 139.5, 150 and 160.5.
        void Cross(int car, params int[] walls)
        {
            foreach (int wall in walls)
                foreach (float dz in new[] { -10.5f, 0, 10.5f })
                {
                    Cars[car].transform.position = new Vector3(3, 0, 50 + 100 * wall + dz);
                    Do("wait 0.02");
                }
        }
        // Passing walls 1 to 5 does not complete a lap; only crossing wall 1 again counts it, with
        // the last point back at 1.
        Cross(5, 1, 2, 3, 4, 5);
        Assert.Equal(0, laps.currentLap);
        Cross(5, 1);
        Assert.Equal(1, laps.currentLap);
        Assert.Equal(1, laps.getLastPtIndex());
        // Car 6 passing all five walls but no lap still leaves car 5 tagged "1", because laps rank
        // before wall points.
        Cross(6, 1, 2, 3, 4, 5);
        Assert.Equal("1", Cars[5].tag);
        // A second full round brings car 5 to 2 laps, which is numbersOfLaps.
        Cross(5, 2, 3, 4, 5, 1, 2, 3, 4, 5, 1);
        Assert.Equal(2, laps.currentLap);
    }

    [Fact]
    public void FinishFillsTheResultsInCrossingOrderPaysTheSecondPlaceAndReturnsToTheMenu()
    {
        RaceFromGo();
        PlayerPrefs.SetInt("MyMoney", 100);
        // Car 4 at 120 finishes before the player at 90. The third place is left as "-----"
        // because no one else crossed within 7 s.
        Do("drive 4 120", "drive 0 90", "wait 7");
        Assert.Equal(new[] { "Robert", "Player", "-----" }, Enumerable.Range(1, 3).Select(i => TextOf("Place" + i)));
        Assert.Matches("^00 : 0[4-6]$", Find("Place1").transform.Find("Time").GetComponent<Text>().text);
        Assert.Null(Find("HUD"));
        // Second place adds 3000 to the 100 set above and does not unlock Level2. The menu returns
        // within 10 s more.
        Assert.Equal(3100, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
        Do("wait 10");
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void WrongWayShowsWhileThePlayerFacesBack()
    {
        RaceFromGo();
        // One 180-degree turn shows WrongWay. A second turn, 360 degrees in all, removes it.
        Do("turn 0 180", "wait 0.1");
        Assert.NotNull(Find("WrongWay"));
        Do("turn 0 180", "wait 0.1");
        Assert.Null(Find("WrongWay"));
    }

    [Fact]
    public void CameraFollowsThePlayerThenTheWinObjectAndAWinUnlocksTheNextLevel()
    {
        RaceFromGo();
        var camera = Find("MainCamera").transform;
        Do("drive 0 100", "wait 1");
        Assert.True(camera.position.z < Cars[0].transform.position.z);
        // At speed 100 for 1 s the camera stays behind the player in z, at 9 to 14 units away.
        Assert.InRange(Vector3.Distance(camera.position, Cars[0].transform.position), 9, 14);
        Do("wait 5");
        var win = Find("Win(Clone)").transform;
        Assert.Equal(win, RMCSmoothFollow.target);
        // After the finish the camera follows the Win clone and settles at 11.2 when rounded to
        // one decimal. A first place pays 5000 from empty prefs and unlocks Level2.
        Assert.Equal(11.2f, Vector3.Distance(camera.position, win.position), 1);
        Assert.Equal(5000, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
    }

    [Fact]
    public void AShieldLetsAShotFlyOnWithoutAPush()
    {
        RaceFromGo();
        // This is the same spot as in the gun test, but with car 1's shield on: a single tap of
        // fire leaves car 1 still, and two objects remain under Projectiles.
        Cars[1].transform.position = new Vector3(-6.5f, 0, 27.5f);
        Cars[1].transform.Find("Shield").gameObject.SetActive(true);
        Do("down Fire", "up Fire", "wait 0.1");
        Assert.Equal(Vector3.zero, Velocity(1));
        Assert.Equal(2, Find("Projectiles").transform.childCount);
    }
}
