using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, as example/ builds it, with its own empty data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("bubbles").FullName;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Log);
        DataStorage.MUSIC = 1;
        Scene.Load(Data);
    }

    public void Dispose()
    {
        Directory.Delete(Data, true);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    protected static string Screen { get { return Program.Show().Replace(Environment.NewLine, "\n"); } }

    protected void Restart()
    {
        PlayerPrefs.Save();
        Scene.Load(Data);
    }

    protected static GameObject[] InPlay(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    protected static int Count(string name)
    {
        return EngineHost.Objects.Count(o => o.name == name);
    }

    protected static GameObject Spawn(string prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(Scene.Prefabs[prefab], new Vector3(x, y, 0), Quaternion.identity);
    }

    /// <summary>Holds the bubble still, taps under it and runs frames until the arrow is gone.</summary>
    protected static void Shoot(GameObject bubble)
    {
        bubble.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Do("tap " + bubble.transform.position.x / 5.625f * 720);
        GameObject arrow = InPlay("Arrow").Single();
        for (int i = 0; i < 100 && EngineHost.Objects.Contains(arrow); ++i)
        {
            EngineHost.Frame();
        }
    }

    /// <summary>Plays a game that ends with the given score, the bubbles reaching the floor.</summary>
    protected static void LoseWith(int score)
    {
        Do("press Play");
        GameCanvasManager.SCORE = score;
        Do("wait 5");
        Assert.False(GameManager.mGameActive);
    }
}
