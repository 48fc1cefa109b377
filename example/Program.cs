/*
 * Drives the game from text commands. Main loads the main menu, then passes each console line to
 * Play and prints the status line it returns, until the game quits or input ends. Start sets the
 * scene list to a menu and two level builders and loads one of them by index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public static GameObject player, pausePanel;
    public static TextMeshProUGUI ammoText, scoreText;

    public static void Main()
    {
        Start(0);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) Console.WriteLine(Play(line));
    }

    public static void Start(int buildIndex)
    {
        SceneManager.scenes = new() { ("MainMenu", () => { player = null; new GameObject("Menu").AddComponent<MainMenu>(); }), ("Level1", () => Level(3)), ("Level2", () => Level(5)) };
        Application.hasQuit = false;
        Engine.Load(buildIndex);
    }

    public static string Play(string line)
    {
        // A command is words, then optionally * and a frame count. For example, "Vertical=1
        // Space*5" holds Space with axis Vertical at 1 for five frames, and an empty line runs one
        // frame with no input.
        var parts = line.Split('*');
        var axes = new Dictionary<string, float>();
        var keys = new HashSet<KeyCode>();
        var words = parts[0].Split(' ');
        for (int i = 0; i < words.Length; i++)
        {
            var pair = words[i].Split('=');
            // Clicks run while parsing, before any frame. "MouseX=3" sets axis "Mouse X", and any
            // other word naming a KeyCode is held.
            if (words[i] == "click" && i + 1 < words.Length) Click(words[++i]);
            else if (pair.Length == 2) axes[pair[0].Replace("Mouse", "Mouse ")] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            else if (Enum.TryParse(words[i], out KeyCode key)) keys.Add(key);
        }
        // The same key set is held on every frame, and last takes the previous frame's set. So a
        // key reads as newly pressed only on the first frame, and not even then if the previous
        // call held it too.
        for (int frame = parts.Length > 1 ? int.Parse(parts[1]) : 1; frame > 0 && !Application.hasQuit; frame--)
        {
            (Input.last, Input.held, Input.axes) = (Input.held, keys, axes);
            Engine.Frame();
        }
        var screen = SceneManager.GetActiveScene().name;
        if (player != null)
        {
            screen += $" player {player.transform.position} camera {Camera.main.transform.eulerAngles} ammo \"{ammoText.text}\" score \"{scoreText.text}\" paused {pausePanel.activeSelf}"
                + " zombies " + string.Join(" ", GameObject.FindGameObjectsWithTag("Zombie").Select(z => z.transform.position));
        }
        // In this file Cursor names the component the level adds, so the engine's static cursor
        // state needs its full name.
        return screen + $" timeScale {Time.timeScale} cursor {UnityEngine.Cursor.lockState} visible {UnityEngine.Cursor.visible}";
    }

    static void Click(string method)
    {
        foreach (var behaviour in Engine.Live<MonoBehaviour>()) behaviour.GetType().GetMethod(method)?.Invoke(behaviour, null);
    }

    static void Level(int maxZombies)
    {
        Box("Ground", new(0, -0.5f, 0), new(300, 1, 300));
        player = Box("Player", new(17.5f, 1, -60), new(1, 2, 1));
        player.AddComponent<CharacterController>().stepVoice = Clip("step");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // The parent must be set first, so that the position setter stores the offset (0, 0.6, 0).
        // Set the other way round, it would store the world position, and the getter would add the
        // player's position again.
        camera.transform.parent = player.transform;
        camera.transform.position = new(17.5f, 1.6f, -60);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMove>();
        camera.AddComponent<AudioSource>();
        var fire = camera.AddComponent<FireSettings>();
        ammoText = fire.ammoText = new GameObject("Ammo").AddComponent<TextMeshProUGUI>();
        (fire.ammo, fire.magazine, fire.range, fire.fireRate, fire.fireVoice) = (30, 2, 100, 0.1f, Clip("fire"));
        new GameObject("Cursor").AddComponent<Cursor>();
        new GameObject("Pause").AddComponent<PausePanel>().pausePanel = pausePanel = new GameObject("Pause Panel");
        var zombie = Box("Zombie", new(17.5f, 0.4f, -30), new(1, 4, 1));
        zombie.tag = "Zombie";
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<ZombieFollow>();
        var health = zombie.AddComponent<ZombieHealth>();
        // Instantiate copies components field by field, so spawned zombies share this score text
        // and the blood clip.
        scoreText = health.scoreText = new GameObject("Score").AddComponent<TextMeshProUGUI>();
        health.zombieBlood = Clip("blood");
        var spawner = new GameObject("Spawner").AddComponent<ZombieSpawner>();
        (spawner.zombiePrefab, spawner.maxZombies) = (zombie, maxZombies);
        new GameObject("GameManager").AddComponent<GameManager>();
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<Collider>().size = size;
        return box;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.4f };
}
