/*
 * Builds the example level's scene in code. It clears Engine's scene, then adds a camera and an
 * AudioManager with one AudioSource per Sounds name. It also adds a LevelMaster with a drop point
 * for each DropPoints entry, a jumper template taken back out of the scene, and the plane, ship,
 * helicopter, bird and walls, each with a collider. Run and RunUntil step Engine in frames of
 * Frame seconds, and NextJumper waits for unseen "Man(Clone)" objects. Hit delivers a contact to
 * both objects, and IsPlaying reads AudioManager.Instance, so both static helpers need a built
 * Level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// What one level's scene holds, built in the place of a Unity scene file, and the engine's frames.
public class Level
{
    public const float Frame = 0.1f;
    public static readonly string[] Sounds = { "Plane", "Birds", "Bonus", "Hit", "Helicopter", "Shark" };
    public static readonly float[] DropPoints = { 6, 3, 0, -3, -6 };

    public GameObject Plane, Ship, Helicopter, Bird, LeftWall, BottomWall;
    readonly HashSet<GameObject> seen = new HashSet<GameObject>();

    public Level()
    {
        // Engine's scene is static, so each new Level, such as one per test, must start from an
        // empty scene rather than the last level's objects.
        Engine.ClearScene();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // AddComponent runs Awake at once and sets AudioManager.Instance, but sounds stays unset
        // until the next line, which must come before any PlaySound.
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // Each clip is named after its Sounds entry, so PlaySound and IsPlaying find a source by
        // that string.
        audio.sounds = Sounds.Select(name => Sound(audio.gameObject, name)).ToArray();
        // The scene's looping sounds.
        audio.PlaySound("Birds");
        audio.PlaySound("Helicopter");
        // Each drop point sits at height 4, so DropPoints[0] = 6 gives (6, 4, 0).
        new GameObject("LevelMaster").AddComponent<LevelMaster>().spawnpoints = DropPoints.Select(x => new Vector3(x, 4, 0)).ToArray();

        GameObject man = Thing("Man", 0, 4);
        man.AddComponent<Rigidbody2D>();
        man.AddComponent<Animator>().enabled = false;
        man.AddComponent<ManScript>();
        // The order sets the child indexes: Parachute is child 0 and Shark child 1, as GetChild
        // reads them.
        foreach (string child in new[] { "Parachute", "Shark" })
        {
            GameObject part = new GameObject(child);
            part.SetActive(false);
            part.transform.SetParent(man.transform);
        }
        // Out of the scene, the template runs no Start or Update and is never picked up as a
        // jumper, yet the plane still holds it through player.
        Engine.KeepAsPrefab(man);

        Plane = Thing("Plane", 8, 4);
        Plane.AddComponent<Rigidbody2D>();
        Plane.AddComponent<PlaneScript>().player = man.transform;
        Ship = Thing("Ship", 1.55f, -3);
        Ship.tag = "Ship";
        Ship.AddComponent<ShipScript>().shipSpeed = 1;
        Helicopter = Thing("Helicopter", -4, 1);
        Bird = Thing("Bird", 3, 0);
        LeftWall = Thing("LeftWall", -9.5f, 0);
        BottomWall = Thing("BottomWall", 0, -5);
    }

    static AudioSource Sound(GameObject owner, string name)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name };
        return source;
    }

    static GameObject Thing(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        thing.AddComponent<PolygonCollider2D>();
        return thing;
    }

    public void Run(float seconds)
    {
        // The frame count is rounded because float division is inexact: Run(0.5f) gives 0.5f /
        // 0.1f ≈ 5, so 5 frames; Run(Level.Frame) gives 1.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.RunFrame(Frame);
    }

    // Runs frames until the condition holds, for a minute of scene time at most.
    public void RunUntil(Func<bool> done)
    {
        // The condition is checked before every frame, so one that already holds runs no frame at
        // all.
        for (int i = 0; !done(); i++)
        {
            if (i == 600) throw new TimeoutException();
            Engine.RunFrame(Frame);
        }
    }

    // Runs frames until the plane drops a jumper not handed out before.
    public GameObject NextJumper()
    {
        RunUntil(() => Engine.Objects.Any(IsNewJumper));
        // Clones are appended to the scene, so this takes the earliest-created jumper not yet
        // returned.
        GameObject man = Engine.Objects.First(IsNewJumper);
        seen.Add(man);
        return man;
    }

    bool IsNewJumper(GameObject o) => o.name == "Man(Clone)" && !seen.Contains(o);

    // A contact as the engine's physics reports it to both objects, while both colliders are enabled.
    public static void Hit(GameObject a, GameObject b)
    {
        // Both objects must carry a collider, and Thing gives every scene object one.
        Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
        if (!colliderA.enabled || !colliderB.enabled) return;
        // Object a is told first, then b; each gets a Collision2D holding the other's collider.
        a.SendMessage("OnCollisionEnter2D", new Collision2D { collider = colliderB });
        b.SendMessage("OnCollisionEnter2D", new Collision2D { collider = colliderA });
    }

    /// <summary>
    /// A name outside Sounds makes First throw.
    /// </summary>
    public static bool IsPlaying(string sound) => AudioManager.Instance.sounds.First(s => s.clip.name == sound).isPlaying;
}
