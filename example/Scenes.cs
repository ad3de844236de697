/*
 * Engine.Load runs one of the builders that Register files under a scene name. Each builder makes
 * GameObjects through Obj, Label and With, then fills in the fields the game scripts read. Objects
 * passed to Engine.Prefab leave the scene and serve only as templates for copies. In a race the
 * HUD, road system, pickups, finish and projectile templates come first, and the GameController
 * and its eight cars come last, because each car's weapon scripts are handed those templates and
 * HUD objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.PositionSystem;

/// <summary>
/// The scenes, built in code with the objects, names, tags and fields that the scripts look up: the menu and a race
/// on a straight road along +z with eight cars, pickups, the position system's waypoints and the finish.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A scene name not registered here makes Engine.Load throw KeyNotFoundException at
    /// scenes[name].
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        // Each lambda captures its own level, so Level3 builds Race(3, 4): the finish index is
        // always one past the level number.
        foreach (int level in Enumerable.Range(1, 10)) Engine.scenes["Level" + level] = () => Race(level, level + 1);
    }

    /// <summary>
    /// Only x and z are set, so every object stands at y 0. The parent is attached before
    /// localPosition, which makes x and z relative to it. Without a parent the object is a scene
    /// root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The text object sits at its parent's origin and takes its active flag from active.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the added component, so a builder can set its fields in the same expression.
    /// </summary>
    static T With<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    static void Menu()
    {
        Console.WriteLine("-- scene Menu --");
        // MainMenu carries LoadLevel and the button AudioSource. Every screen and button LoadLevel
        // works on is handed to it through its fields.
        var controller = Obj("MainMenu");
        var load = controller.With<LoadLevel>();
        load.buttonSound = controller.With<AudioSource>();
        load.camera = Obj("MainCamera", z: -8, tag: "MainCamera");
        load.camera.With<Camera>();
        load.camera.With<AutoRotate>();
        load.menu = Obj("MenuScreen");
        load.level = Obj("LevelScreen");
        load.car = Obj("CarScreen");
        // The Price label hangs under PriceTag inside CarScreen, so it goes on and off with the
        // car screen.
        Label("Price", Obj("PriceTag", load.car));
        Obj("Next", load.car).With<Button>();
        Obj("Previous", load.car).With<Button>();
        Obj("NextPrevious", load.car).With<AudioSource>();
        (load.accept = Obj("Accept", load.car)).With<Select>();
        (load.agree = Obj("Agree", load.car)).With<Select>();
        load.pivot = Obj("Pivot").transform;
        load.toast = Label("Toast", null, "Not enough money").gameObject;
        (load.soundOn = Obj("SoundOn")).With<Sound>();
        (load.soundOff = Obj("SoundOff")).With<Sound>();
    }

    static void Race(int level, int index)
    {
        Console.WriteLine("-- scene Level" + level + " --");
        // Each sound name gets its own object with its own AudioSource.
        foreach (var sound in new[] { "Alarm", "Alarm1", "FireWorkSound", "PowerUp", "Button" }) Obj(sound).With<AudioSource>();
        var camera = Obj("MainCamera", tag: "MainCamera");
        camera.With<Camera>();
        camera.With<RMCSmoothFollow>();
        var projectiles = Obj("Projectiles").transform;

        var hud = Obj("HUD");
        var countDown = Label("Countdown", hud);
        Obj("Fire", hud).With<FireButton>();
        var ammo = Obj("Ammo", hud).With<Slider>();
        // The assignment runs right to left, so maxValue and value are both 30 and the slider
        // starts full.
        ammo.value = ammo.maxValue = 30;
        foreach (var slot in new[] { "1", "2" })
        {
            var weapon = Obj("Weapon" + slot, hud, tag: "Weapon" + slot);
            // Each slot object is tagged with its own name and holds three buttons, inactive at
            // start, whose names end in the slot number (for example Missile2 under Weapon2).
            foreach (var kind in new[] { "ShockWave", "Missile", "HommingMissile" }) Obj(kind + slot, weapon, active: false).With<FireButton>();
        }
        Label("Position", hud).gameObject.With<Positioncontroller>();
        var wrongWay = Label("WrongWay", hud, "WRONG WAY", false).gameObject;
        var soundOn = Obj("SoundOn", hud);
        soundOn.With<Sound>();
        var soundOff = Obj("SoundOff", hud);
        soundOff.With<Sound>();
        var timer = Obj("BackgroundTimer");
        // The timer is built disabled, so its Update leaves the clock alone until something
        // enables it. The Time label below is its child 0, which Timer writes.
        timer.With<Timer>().enabled = false;
        Label("Time", timer, "00 : 00");
        var canvas = Obj("Canvas");
        canvas.With<RCC_MobileButtons>();
        var changeControl = Obj("ChangeControl", canvas);
        var controlPanel = Obj("ControlPanel", canvas, active: false);
        // All four buttons share the one inactive ControlPanel and point at ChangeControl as
        // currentButton.
        foreach (var button in new[] { changeControl, Obj("Arrow", controlPanel), Obj("Tilt", controlPanel), Obj("Steer", controlPanel) })
        {
            var change = button.With<ChangeControl>();
            change.controlPanel = controlPanel;
            change.currentButton = changeControl;
        }

        // The road: start marker, five waypoints (walls and pickups are wide enough for the eight-car grid), finish marker.
        var system = Obj("RoadPositionSystem").With<RoadPositionSystem>();
        system.directionForTheStartCheckPoint = Obj("StartPoint").transform;
        system.waypointsContainer = Obj("Waypoints").transform;
        // The waypoints stand at z 150, 250, 350, 450 and 550 (50 + 100 × i for i from 1 to 5).
        // StartPoint is at z 0 and FinishPoint beyond them at 620.
        for (int i = 1; i <= 5; i++) Obj("Waypoint" + i, system.waypointsContainer.gameObject, z: 50 + 100 * i);
        system.directionForTheFinishCheckPoint = Obj("FinishPoint", z: 620).transform;
        system.mainParent = Obj("Walls").transform;
        // The wall, a radius-9 trigger with RoadWall, is kept out of the scene as a template, not
        // as a wall itself.
        system.colliderPrefab = Engine.Prefab(Obj("Wall"));
        Trigger(system.colliderPrefab, 9).With<RoadWall>();
        // Eight sprites, one per place, that carry nothing but a name.
        system.positionLabels = new[] { "11", "2", "3", "4", "5", "6", "7", "8" }.Select(n => new Sprite { name = n }).ToArray();
        var pickups = new[] { "Booster", "Shield", "Shockwave", "Missile", "HommingMissile" };
        for (int i = 0; i < pickups.Length; i++)
        {
            // Pickups stand at z 40, 60, 80, 100 and 120, starting 20 units ahead of the grid at z
            // 20. Each is tagged with its own kind and has a radius-8 trigger.
            var pickup = Obj(pickups[i], z: 40 + 20 * i, tag: pickups[i]);
            Trigger(pickup, 8).With<ActivateWeapon>();
            pickup.With<AutoRotateObject>();
        }

        var results = Obj("Results", active: false);
        // Eight rows, Place1 to Place8, all hidden under a hidden Results object.
        var rows = Enumerable.Range(1, 8).Select(i => Obj("Place" + i, results, active: false)).ToArray();
        // The finish at z 550 shares its spot with Waypoint5 and gets a radius-9 trigger.
        var finish = Obj("Finish", z: 550).With<FinishDestroy>();
        Trigger(finish.gameObject, 9);
        finish.index = index;
        finish.bg = results;
        finish.images = rows;
        // Each row gets a Name and a Time label, so images[i], positions[i] and timings[i] all
        // belong to the same place.
        finish.positions = rows.Select(r => Label("Name", r)).ToArray();
        finish.timings = rows.Select(r => Label("Time", r)).ToArray();
        // Each name must match a HUD child built above. For a missing name Find gives null, and
        // reading gameObject from it fails.
        finish.others = new[] { "Countdown", "Fire", "Ammo", "Weapon1", "Weapon2", "Position", "WrongWay", "SoundOn", "SoundOff" }
            .Select(n => hud.transform.Find(n).gameObject).Append(changeControl).ToArray();
        finish.t = hud;
        finish.c = canvas;
        finish.newParent = Obj("HiddenHUD");
        finish.win = Engine.Prefab(Obj("Win"));
        finish.newPos = new Vector3(0, 0, 600);

        // Bullets get force 20 and straight missiles force 40. The player and AI versions differ
        // only in their destroy script.
        var bulletPlayer = Shot("BulletPlayer").With<FireMissileDestroyPlayer>();
        bulletPlayer.force = 20;
        var bulletAI = Shot("BulletAI").With<FireMissileDestroyAI>();
        bulletAI.force = 20;
        var missilePlayer = Shot("MissilePlayer").With<FireMissileDestroyPlayer>();
        missilePlayer.force = 40;
        var missileAI = Shot("MissileAI").With<FireMissileDestroyAI>();
        missileAI.force = 40;
        // Homing missiles take their speed, 60, from their fire script instead of a force.
        var homingPlayer = Shot("HommingMissilePlayer", true);
        homingPlayer.With<FireMissilePlayer>().missileVelocity = 60;
        var homingAI = Shot("HommingMissileAI", true);
        homingAI.With<FireMissileAI>().missileVelocity = 60;
        var wavePlayer = Engine.Prefab(Obj("ShockwavePlayer"));
        // Effect is made before Force, so Force is child 1, where the shockwave scripts sit.
        Obj("Effect", wavePlayer);
        Trigger(Obj("Force", wavePlayer), 10).With<ShockwaveForcePlayer>();
        var waveAI = Engine.Prefab(Obj("ShockwaveAI"));
        Obj("Effect", waveAI);
        Trigger(Obj("Force", waveAI), 10).With<ShockwaveForceAI>();

        var controller = Obj("GameController").With<GameController>();
        controller.countDown = countDown;
        controller.timer = timer;
        controller.skidMarks = Obj("SkidMarks");
        controller.skidMarks.With<RCC_Skidmarks>();
        controller.wrongWay = wrongWay;
        controller.soundOn = soundOn;
        controller.soundOff = soundOff;
        controller.selectedCars = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Car1 to Car8 is each car's identity. It is handed to MyName and to every weapon
            // script so that a shot can tell who fired it.
            string self = "Car" + (i + 1);
            // Every car is named and tagged Others and stands at z 20 and x = 2i − 7, from −7 to 7
            // in steps of 2.
            var car = Obj("Others", x: 2 * i - 7, z: 20, tag: "Others");
            controller.selectedCars[i] = car;
            car.With<Rigidbody>();
            car.With<Collider>().radius = 1;
            // All eight cars start as AI cars.
            car.With<RCC_CarControllerV3>().AIController = true;
            car.With<RCC_AICarController>();
            car.With<MyName>().mySelf = self;
            var audio = car.With<AudioSource>();
            // MissileSpawn, the front of the car, is outside its own collider; the car root is the AI shockwave's pivot.
            var spawn = Obj("MissileSpawn", car, z: 2).transform;
            var left = Obj("LeftSpawn", car, -0.5f, 2).transform;
            var right = Obj("RightSpawn", car, 0.5f, 2).transform;
            var muzzles = Obj("Muzzles", car, active: false);
            var waveSpawn = Obj("ShockwaveSpawn", car);
            Obj("Flame", car, active: false);
            Obj("Shield", car, active: false).With<ShieldDeactive>();
            Obj("Impact", car).With<AudioSource>();
            var label = Obj("PositionLablePref", car);
            label.With<SpriteRenderer>();
            // The car's CarHandler gets the PositionLabelController on its own label child.
            car.With<CarHandler>().PosLabelController = label.With<PositionLabelController>();

            // Every car carries both the player and the AI weapon scripts. They fire from the same
            // muzzles, spawn points and audio, and put shots under Projectiles. GunFire's counter
            // is the one HUD Ammo slider that all cars share.
            var gun = car.With<GunFire>();
            (gun.bulletPrefab, gun.muzzles, gun.leftSpawn, gun.rightSpawn, gun.infiniteCounter, gun.fireAudio, gun.self, gun.mainParent) =
                (bulletPlayer.gameObject, muzzles, left, right, ammo, audio, self, projectiles);
            var gunAI = car.With<GunFireAI>();
            (gunAI.pivot, gunAI.bulletPrefab, gunAI.muzzles, gunAI.leftSpawn, gunAI.rightSpawn, gunAI.fireAudio, gunAI.self, gunAI.mainParent) =
                (spawn, bulletAI.gameObject, muzzles, left, right, audio, self, projectiles);
            var special = car.With<FireSpecial>();
            (special.shockwave, special.shockwaveSpawn, special.shockwaveFire, special.self) = (wavePlayer, waveSpawn, audio, self);
            var specialAI = car.With<FireSpecialAI>();
            (specialAI.pivot, specialAI.shockwave, specialAI.shockwaveSpawn, specialAI.shockwaveFire, specialAI.self) = (car.transform, waveAI, waveSpawn, audio, self);
            var missile = car.With<MissilePlayer>();
            (missile.missile, missile.spawn, missile.self) = (missilePlayer.gameObject, spawn, self);
            var missileFireAI = car.With<MissileAI>();
            (missileFireAI.pivot, missileFireAI.missile, missileFireAI.self) = (spawn, missileAI.gameObject, self);
            // Both launchers sit on MissileSpawn, so homing missiles start at the car's front.
            var launcher = spawn.gameObject.With<MissileLauncherPlayer>();
            (launcher.missile, launcher.self) = (homingPlayer, self);
            var launcherAI = spawn.gameObject.With<MissileLauncherAI>();
            (launcherAI.missile, launcherAI.self) = (homingAI, self);
        }
    }

    /// <summary>
    /// Adds a trigger of the given radius, a MeshCollider when mesh is true, and returns the object
    /// for chaining.
    /// </summary>
    static GameObject Trigger(GameObject go, float radius, bool mesh = false)
    {
        var trigger = mesh ? go.With<MeshCollider>() : go.With<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        return go;
    }

    static GameObject Shot(string name, bool homing = false)
    {
        // The shot leaves the scene at once and exists only as a template with a Rigidbody.
        var shot = Engine.Prefab(Obj(name));
        shot.With<Rigidbody>();
        // A homing missile's trigger is its child 0, which the missile switches on once it steers.
        Trigger(homing ? Obj("Body", shot) : shot, 0.5f, homing);
        return shot;
    }
}
