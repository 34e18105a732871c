/*
 * xUnit tests that drive the example's scene through the player loop and check what the dragon
 * scripts leave behind: meter colours, the sky sprite, counter text, spawned clones, sounds,
 * forces, animator triggers, prefs and logged Android calls. Each test builds the scene in its
 * constructor. It then either sends mouse messages straight to an object with SendMessage or
 * advances game time with Player.Frame or Run, at 60 frames per second. Timing checks test a
 * moment from both sides, a little before and a little after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests share one class, each in the example's scene built anew.
public class JobTests
{
    /// <summary>
    /// xUnit runs the constructor before every test. TeenTime is reset by hand because
    /// GameManager's statics survive Game.Build; the stage flags are not reset here.
    /// </summary>
    public JobTests()
    {
        GameManager.TeenTime = 0;
        Game.Build();
    }

    /// <summary>
    /// The frame count is rounded from seconds times 60: Run(0.95) runs 57 frames.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Player.Frame();
        }
    }

    /// <summary>
    /// Counts from the moment of the call: for 1 second, the object must still exist after 54
    /// frames and be gone after 12 more.
    /// </summary>
    static void AssertDestroyedAfter(float seconds, GameObject obj)
    {
        Run(seconds - 0.1f);
        Assert.Contains(obj, Player.Scene);
        Run(0.2f);
        Assert.DoesNotContain(obj, Player.Scene);
    }

    [Fact]
    public void MetersAreTintedByTheirXScale()
    {
        Game.Satiety.transform.localScale = Game.Training.transform.localScale = new Vector3(1.5f, 1, 1);
        Player.Frame();
        Assert.Equal(new Color(1, 0.5f, 1, 1), Game.Satiety.color);
        Assert.Equal(new Color(0.5f, 0.5f, 1, 1), Game.Training.color);
    }

    [Fact]
    public void SkyFollowsTheLocalHour()
    {
        // Compares against the clock at assert time, so a test that runs across 20:00 can disagree
        // with the sprite chosen at Start.
        Assert.Equal(DateTime.Now.Hour > 19 ? "night" : "day", Game.Sky.sprite.name);
    }

    [Fact]
    public void SpiderTapLeavesASmashForOneSecond()
    {
        var spider = GameObject.Find("Spider");
        spider.transform.position = new Vector3(1, 2);
        // Sent without a frame, so the smash clone, the hidden spider and the missing net must all
        // appear at once.
        spider.SendMessage("OnMouseDown");
        var smash = GameObject.Find("Smash(Clone)");
        Assert.Equal(new Vector3(1, 2), smash.transform.position);
        Assert.False(spider.activeSelf);
        Assert.Null(GameObject.Find("net"));
        AssertDestroyedAfter(1, smash);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShareWritesTheLatestBytesAndOnADeviceStartsOneSendIntent(bool isEditor)
    {
        Application.isEditor = isEditor;
        // A fresh directory, so the single-file check sees only this run's output. Application's
        // fields are static and stay as set for later tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var share = GameObject.Find("Share").GetComponent<ShareImage>();
        // Two shares in a row: only one file may remain, holding the second call's bytes, and the
        // type stays image/png even though the first call asked for jpeg.
        share.Share(new byte[] { 1 }, "image/jpeg");
        share.Share(new byte[] { 2 });
        Player.Frame();
        var file = Assert.Single(Directory.GetFiles(Application.persistentDataPath));
        Assert.Matches(@"/\d{4}-\d\d-\d\d-\d{6}\.png$", file);
        Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(file));
        var starts = AndroidJavaObject.Log.Where(c => c.method == "startActivity").ToList();
        if (isEditor)
        {
            Assert.Empty(starts);
            return;
        }
        // The first argument of startActivity is the intent; its calls are collected in the order
        // they were logged.
        var intentObject = Assert.Single(starts).args[0];
        var intent = AndroidJavaObject.Log.Where(c => c.target == intentObject).ToList();
        Assert.Equal(new[] { "setAction ACTION_SEND", "putExtra EXTRA_STREAM", "addFlags 1", "putExtra EXTRA_TEXT", "putExtra EXTRA_SUBJECT", "setType image/png" }, intent.Select(c => c.method + " " + c.args[0]));
        // intent[1] is the EXTRA_STREAM put, and its second argument is the object the call
        // returned; the stub's ToString prints it as class(args).
        Assert.Equal($"androidx.core.content.FileProvider(currentActivity(), {Application.identifier}.fileprovider, java.io.File({file}))", intent[1].args[1].ToString());
    }

    [Fact]
    public void CounterShowsTheStageCountAndTheTeenStageWins()
    {
        (GameManager.IsEgg, GameManager.IsBabyDragon, GameManager.IsTeenDragon, GameManager.EggTime) = (true, false, false, 12345);
        Player.Frame();
        // EggTime 12345 is shown as "12,345/50,000".
        Assert.Equal("12,345/50,000", Game.Counter.text);
        (GameManager.IsBabyDragon, GameManager.BabyTime) = (true, 0);
        Player.Frame();
        Assert.Equal("0/140,000", Game.Counter.text);
        (GameManager.IsTeenDragon, GameManager.TeenTime) = (true, 5);
        Player.Frame();
        Assert.Equal("5/200,000", Game.Counter.text);
    }

    [Fact]
    public void WildFireFollowsTheDragAndBurnsOutAfterRelease()
    {
        var fire = GameObject.Find("WildFire");
        // Depth 5 must survive the drag: screen (640, 1060) maps to world (1, 1), and z stays 5.
        fire.transform.position = new Vector3(0, 0, 5);
        fire.SendMessage("OnMouseDown");
        Assert.True(fire.GetComponent<AudioSource>().isPlaying);
        Input.mousePosition = new Vector3(640, 1060);
        for (int i = 0; i < 10; i++)
        {
            fire.SendMessage("OnMouseDrag");
            Player.Frame();
        }
        Assert.Equal(new Vector3(1, 1, 5), fire.transform.position);
        // Ten dragged frames must add 0.5 to TeenTime, 0.05 each.
        Assert.Equal(0.5, GameManager.TeenTime, 3);
        fire.SendMessage("OnMouseUp");
        Assert.False(fire.GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(GameObject.Find("flareMin"));
        // The fire must be gone 2.2 seconds after the release.
        AssertDestroyedAfter(2.2f, fire);
    }

    [Theory]
    [InlineData(0f, true, false)]
    [InlineData(0.01f, false, false)]
    [InlineData(-1f, true, false)]
    [InlineData(-1.1f, true, true)]
    [InlineData(-1.2f, true, false)]
    public void TeenDragonTapFliesAtOrBelowZeroAndBreathesFireInTheBand(float y, bool flies, bool fire)
    {
        Game.Dragon.transform.position = new Vector3(0, y);
        GameManager.TrainTime = 3;
        Game.Dragon.SendMessage("OnMouseDown");
        var flame = GameObject.Find("FlamethrowerFire");
        // The stub Rigidbody2D sums forces, so one tap that flies gives exactly (0, 50), and no
        // flight leaves it zero.
        Assert.Equal(flies ? new Vector3(0, 50) : default, Game.Dragon.GetComponent<Rigidbody2D>().force);
        Assert.Equal((flies, flies, flies ? 4 : 3), (Game.Dragon.GetComponent<Animator>().triggers.Contains("FlyClick"), Game.Dragon.GetComponent<AudioSource>().isPlaying, GameManager.TrainTime));
        Assert.Equal((fire, fire), (flame.GetComponent<ParticleSystem>().isPlaying, flame.GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void TeenDragonStartsTheTeenStageClearsTrainingWhenGroundedAndSmokes()
    {
        // Set before the build so the check below shows that Start switches the stage to teen.
        GameManager.IsEgg = true;
        Game.Build();
        Assert.Equal((false, false, true), (GameManager.IsEgg, GameManager.IsBabyDragon, GameManager.IsTeenDragon));
        // At y -2.3 TrainTime must stay 5; at -2.5 it must be cleared to 0.
        foreach (var y in new[] { -2.3f, -2.5f })
        {
            Game.Dragon.transform.position = new Vector3(0, y);
            GameManager.TrainTime = 5;
            Player.Frame();
            Assert.Equal(y < -2.3f ? 0 : 5, GameManager.TrainTime);
        }
        // Counting the three frames already run, the asserts fall at about 1.0 s (no smoke yet),
        // 2.1 s (one), 40.1 s (still one) and 93.1 s (two).
        Run(0.95f);
        Assert.Null(GameObject.Find("Smoke(Clone)"));
        Run(1.1f);
        Assert.Single(Player.Scene, g => g.name == "Smoke(Clone)");
        Run(38);
        Assert.Single(Player.Scene, g => g.name == "Smoke(Clone)");
        Run(53);
        Assert.Equal(2, Player.Scene.Count(g => g.name == "Smoke(Clone)"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(20)]
    public void TeenDragonSpeaksAfter5To14SecondsThenEvery5To19AndWaitsOutTheMicrophonesPlayback(float playback)
    {
        var microphone = GameObject.Find("Microphone").GetComponent<AudioSource>();
        // The microphone reports that it is playing for the given number of seconds of game time.
        microphone.clip = new AudioClip { length = playback };
        microphone.Play();
        var talks = new List<float>();
        var animator = Game.Dragon.GetComponent<Animator>();
        // Runs 2400 frames; Remove both detects a new Talk trigger and clears it, so each talk is
        // counted once.
        while (Player.time < 40)
        {
            Player.Frame();
            if (animator.triggers.Remove("Talk"))
            {
                talks.Add(Player.time);
            }
        }
        if (playback > 0)
        {
            Assert.InRange(talks[0], playback, 40);
            return;
        }
        // The upper bounds leave a frame's slack above 14 and 19 seconds, and the lower bound
        // leaves a little below 5.
        Assert.InRange(talks[0], 5, 14.1f);
        Assert.InRange(talks[1] - talks[0], 4.95f, 19.1f);
        Assert.Contains(GameObject.Find("AudioObject").GetComponent<AudioSource>().clip, Game.Dragon.GetComponent<TeenDragonScript>().TeenVoice);
    }

    [Fact]
    public void LastGrowthResetsToTheEggAndClearsTheScene()
    {
        // The reads below use a default of 1, so reading 0 shows that each key was set to zero.
        PlayerPrefs.SetFloat("TeenTimeSay", 5);
        PlayerPrefs.SetInt("GameOperator", 3);
        // An extra clone that must also be hidden or removed by the last growth.
        new GameObject("meat(Clone)");
        // Fetched before the frame because Find skips inactive objects, and the panel is expected
        // to be hidden.
        var panel = GameObject.Find("pnlVoice");
        Game.Dragon.transform.position = new Vector3(1, -2);
        // 6 equals the FinalCrack value set in Game.Build.
        GameManager.TeenTime = 6;
        Player.Frame();
        Assert.Equal((0f, 0f, 0), (GameManager.TeenTime, PlayerPrefs.GetFloat("TeenTimeSay", 1), PlayerPrefs.GetInt("GameOperator", 1)));
        Assert.Equal((true, false, false), (GameManager.IsEgg, GameManager.IsBabyDragon, GameManager.IsTeenDragon));
        Assert.Equal(new Vector3(1, -2), GameObject.Find("Explosion(Clone)").transform.position);
        Assert.Equal(new Vector3(1, -2), GameObject.Find("Final(Clone)").transform.position);
        Assert.False(panel.activeSelf);
        // A null from Find means each object was either deactivated or removed from the scene.
        Assert.All(new[] { "GameManager", "cave", "Sky", "Canvas", "Frame", "barrier", "AudioObject", "Microphone", "meat(Clone)", "TeenDragon" }, name => Assert.Null(GameObject.Find(name)));
    }
}
