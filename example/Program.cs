// The start: plays the engine's part for the scripts on the stand-in in stubs/ (see README).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Rebuilds the scene from scratch and runs its first frame, so every script's Start has run before
// the first command is read.
Game.Build();
GameObject held = null;
// Each input line is an action, usually followed by an object name and numbers, for example "place
// Spider 1 2"; the loop ends when input runs out.
for (string line; (line = Console.ReadLine()) != null;)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
    {
        continue;
    }
    // Find skips inactive objects, so an object that has been hidden or destroyed counts as
    // missing.
    var target = word.Length > 1 ? GameObject.Find(word[1]) : null;
    // A missing or non-numeric argument throws here and ends the run.
    float Number(int i) => float.Parse(word[i]);
    // Every action advances one frame unless it is a wait.
    int frames = 1;
    // Only these four actions need an object; release, mouse, wait and share run without one, and
    // share reads its second word as a file path.
    if (target == null && word[0] is "tap" or "press" or "place" or "scale")
    {
        Console.WriteLine("no such object: " + line);
        continue;
    }
    switch (word[0])
    {
        // Down and up arrive in the same frame, so no drag message is sent in between.
        case "tap": target.SendMessage("OnMouseDown"); target.SendMessage("OnMouseUp"); break;
        // The pressed object stays held, so it gets OnMouseDrag before every frame until a
        // release.
        case "press": held = target; target.SendMessage("OnMouseDown"); break;
        case "release": held?.SendMessage("OnMouseUp"); held = null; break;
        // Screen coordinates: with the fixed camera mapping, (640, 1060) is world point (1, 1).
        case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2)); break;
        // Seconds become 60 frames each, truncated: "wait 0.5" gives 30 frames, and "wait 0.01"
        // gives 0.6, which truncates to 0, so no frame runs.
        case "wait": frames = (int)(Number(1) * 60); break;
        // Sets only x and y from the third and fourth words and keeps the object's depth.
        case "place": target.transform.position = new Vector3(Number(2), Number(3), target.transform.position.z); break;
        // Changes only the x scale, which is what the meter tests tint by.
        case "scale": target.transform.localScale = target.transform.localScale with { x = Number(2) }; break;
        case "share": GameObject.Find("Share").GetComponent<ShareImage>().Share(File.ReadAllBytes(word[1])); break;
        // An unknown action runs no frame and is not echoed.
        default: Console.WriteLine("unknown action: " + line); continue;
    }
    for (int i = 0; i < frames; i++)
    {
        // The drag reaches the held object before that frame's Updates run.
        held?.SendMessage("OnMouseDrag");
        Player.Frame();
    }
    Console.WriteLine("> " + line);
    Game.Show();
}

public static class Game
{
    public static Text Counter;
    public static SpriteRenderer Sky, Satiety, Training;
    public static GameObject Dragon;

    /// <summary>
    /// Reuses an active object with this name, or creates one, so calls with the same name put
    /// several components on one object; for example "Sky" gets a SpriteRenderer and then a
    /// SkyScript.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => (GameObject.Find(name) ?? new GameObject(name)).AddComponent<T>();

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    // A new scene of the named objects the scripts find, no art, and its first frame.
    public static void Build()
    {
        Player.Reset();
        // These objects carry no components and exist only so the scripts can find them by name;
        // creating them first makes the later Add calls attach to them.
        foreach (var name in new[] { "GameManager", "cave", "Frame", "barrier", "pnlVoice", "flareMin" })
        {
            new GameObject(name);
        }
        Add<GameManager>("GameManager");
        Sky = Add<SpriteRenderer>("Sky");
        Add<SkyScript>("Sky").SkySprite = new[] { new Sprite { name = "day" }, new Sprite { name = "night" } };
        Add<UIScript>("Canvas").txtEggTime = Counter = Add<Text>("Canvas");
        Add<AudioSource>("AudioObject");
        Add<AudioSource>("Microphone");
        Add<MicrophoneScript>("Microphone");
        Add<ParticleSystem>("FlamethrowerFire");
        Add<AudioSource>("FlamethrowerFire").clip = Clip("flame", 1);
        Satiety = Add<SpriteRenderer>("SatietyMeasure");
        Add<SatietyMeasureColorScript>("SatietyMeasure");
        Training = Add<SpriteRenderer>("TrainingMeasure");
        Add<TrainingMeasureColorScript>("TrainingMeasure");
        var spider = Add<SpiderHitScript>("Spider");
        // Prefabs are kept out of the scene, so Find never returns them, and only their clones
        // appear.
        spider.Smash = Player.Prefab("Smash");
        spider.net = new GameObject("net");
        Add<ParticleSystem>("WildFire").Play();
        Add<AudioSource>("WildFire").clip = Clip("crackle", 1);
        Add<WildFireMoveScript>("WildFire");
        Add<ShareImage>("Share");
        var dragon = Add<TeenDragonScript>("TeenDragon");
        Dragon = dragon.gameObject;
        Dragon.transform.position = new Vector3(0, -2.5f);
        dragon.FlyAnim = Add<Animator>("TeenDragon");
        Add<AudioSource>("TeenDragon").clip = Clip("wings", 1);
        Add<Rigidbody2D>("TeenDragon");
        dragon.Smoke = Player.Prefab("Smoke");
        dragon.Explosion = Player.Prefab("Explosion");
        dragon.Final = Player.Prefab("Final");
        dragon.TeenVoice = new[] { Clip("voice1", 2), Clip("voice2", 3) };
        dragon.FinalCrack = 6;
        // The scripts' Start methods run in this frame, after all references are wired.
        Player.Frame();
    }

    public static void Show()
    {
        // Includes the components of inactive objects, so a sound or particle system on a hidden
        // object is still listed.
        var parts = Player.Scene.SelectMany(g => g.components).ToList();
        // Lists the names of objects that have a component of type T matching the predicate.
        string Playing<T>(Func<T, bool> playing) where T : Component => string.Join(" ", parts.OfType<T>().Where(playing).Select(p => p.gameObject.name));
        var animator = Dragon.GetComponent<Animator>();
        Console.WriteLine($"  egg {GameManager.IsEgg}, baby {GameManager.IsBabyDragon}, teen {GameManager.IsTeenDragon}; TeenTime {GameManager.TeenTime:0.00}, TrainTime {GameManager.TrainTime}; counter {Counter.text}");
        Console.WriteLine($"  satiety {Satiety.color}; training {Training.color}; sky {Sky.sprite?.name}; dragon at {Dragon.transform.position}");
        Console.WriteLine($"  triggers: {string.Join(" ", animator.triggers)}; sounds: {Playing<AudioSource>(s => s.isPlaying)}; particles: {Playing<ParticleSystem>(p => p.isPlaying)}");
        Console.WriteLine("  active: " + string.Join(" ", Player.Scene.Where(g => g.activeSelf).Select(g => g.name)));
        // Takes the last startActivity call and prints every call made on its intent. When there
        // is none, FindLast gives an empty entry whose args are null, so no line is printed.
        var start = AndroidJavaObject.Log.FindLast(c => c.method == "startActivity");
        foreach (var call in AndroidJavaObject.Log.Where(c => c.target == start.args?[0]))
        {
            Console.WriteLine($"  intent {call.method} {string.Join(" ", call.args)}");
        }
        // Triggers and the call log are cleared after each report, so the next report shows only
        // what happened since this one.
        animator.triggers.Clear();
        AndroidJavaObject.Log.Clear();
    }
}
