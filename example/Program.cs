// The start: does the host's part and no more. It builds each scene in code when it is loaded,
// wires the scripts' public fields as the editor's inspector would, and plays frames from typed
// input, a line at a time: the words left, right, up, down and x are keys held through the line's
// frames, a number is how many frames (1 when none is given), and "click NAME" clicks the scene's
// button whose handler is NAME.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The buttons of each menu scene, by the handler each one calls.</summary>
    static readonly (string scene, string buttons)[] menus =
    {
        ("Main Menu", "PlayGame HowToPlay ExitGame"),
        ("How to Play", "NextPage ReturnToMainMeun"),
        ("How to Play 2", "PlayGame ReturnToMainMeun"),
        ("Win Screen", "PlayGame ReturnToMainMeun"),
        ("Lose Screen", "PlayGame ReturnToMainMeun"),
        ("Complete Screen", "ReturnToMainMeun ExitGame"),
    };

    public static void Register()
    {
        foreach (var menu in menus) Engine.scenes[menu.scene] = () => Menu();
        for (int level = 1; level <= 4; level++)
        {
            bool tutorial = level == 1;
            Engine.scenes["Level" + level] = () => Level(tutorial);
        }
    }

    static void Menu()
    {
        var buttons = new GameObject("buttons");
        buttons.AddComponent<AudioSource>();
        buttons.AddComponent<ButtonScript>();
        Music();
    }

    static void Music()
    {
        var music = new GameObject("music").AddComponent<TitleMusicHandler>();
        music.one = Sound("track one");
        music.two = Sound("track two");
        music.final = Sound("final track");
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    static GameObject Box(string name, string tag, float x, float y, float width = 1, float height = 1)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Body(string name, string tag, float x, float y)
    {
        var body = Box(name, tag, x, y);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Animator>();
        return body;
    }

    /// <summary>A level of 32 by 18 units, walled in, with the traveller and the shrine to its left.</summary>
    static void Level(bool tutorial)
    {
        Box("left wall", "level_bounds", -16.5f, 0, 1, 20);
        Box("right wall", "level_bounds", 16.5f, 0, 1, 20);
        Box("bottom wall", "level_bounds", 0, -9.5f, 34, 1);
        Box("top wall", "level_bounds", 0, 9.5f, 34, 1);
        Box("shrine", "shrine", -14, 2).AddComponent<Shrine>();
        var events = new GameObject("events").AddComponent<EventHandler>();

        var traveller = Body("traveller", "main_character", -12, -6).AddComponent<MainCharacterMovement>();
        traveller.eventHandler = events;
        traveller.song = Sound("song");
        traveller.footfalls = Sound("footfalls");
        traveller.bird_caught_sprite = new Sprite();

        var bird = Body("bird", "bird", 0, 0).AddComponent<Bird>();
        bird.eventHandler = events;
        bird.audioSource = Sound("chirp");
        bird.flap = Sound("flap");

        var foxBody = Body("fox", "boss", 12, -2);
        foxBody.AddComponent<AudioSource>();
        var fox = foxBody.AddComponent<FoxMovement>();
        fox.eventHandler = events;
        fox.main_character = traveller;
        events.foxboss = fox;
        events.bird = bird;

        var camera = new GameObject("camera");
        camera.transform.position = new Vector3(-12, -6, -10);
        camera.AddComponent<CameraMovement>().mainCharacter = traveller.GetComponent<Rigidbody2D>();

        if (tutorial)
        {
            var text = new GameObject("tutorial text").AddComponent<Text>();
            text.text = "Use the arrow keys to move.";
            var steps = text.gameObject.AddComponent<TutorialLevel>();
            steps.uitext = text;
            steps.mc = traveller;
        }
        Music();
    }

    /// <summary>Clicks the scene's button whose handler is named; says so where there is none.</summary>
    public static void Click(string handler)
    {
        var menu = menus.FirstOrDefault(m => m.scene == Engine.scene);
        if (menu.buttons == null || !menu.buttons.Split(' ').Contains(handler))
            Engine.Say("no button " + handler + " in " + Engine.scene);
        else
            typeof(ButtonScript).GetMethod(handler).Invoke(Engine.objects.First(o => o.name == "buttons").GetComponent<ButtonScript>(), null);
    }

    /// <summary>Plays one typed line.</summary>
    public static void Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int click = words.IndexOf("click");
        if (click >= 0 && click + 1 < words.Count)
        {
            Click(words[click + 1]);
            words.RemoveRange(click, 2);
        }
        int frames = words.Select(w => int.TryParse(w, out int n) ? n : 0).FirstOrDefault(n => n > 0, 1);
        Engine.Play(frames, words.Where(w => !int.TryParse(w, out _)).ToArray());
        if (Engine.scene.StartsWith("Level") && !Engine.quit) Engine.Say(Where());
    }

    static string Where()
    {
        string At(string name) => Engine.objects.First(o => o.name == name) is var o && o.activeSelf
            ? $"{name} ({o.transform.position.x:0.0}, {o.transform.position.y:0.0})" : name + " carried";
        return string.Join(", ", At("traveller"), At("bird"), At("fox"), At("camera"));
    }

    public static void Main()
    {
        Register();
        Engine.Load("Main Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Line(line);
    }
}
