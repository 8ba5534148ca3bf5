using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each test on a scene of its own, with Random seeded and the log caught; the singletons and
/// events are static, so the tests run one at a time and the scene is unloaded after each.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private static readonly TextWriter output = Console.Out, errorOutput = Console.Error;
    protected readonly StringWriter log = new StringWriter(), errors = new StringWriter();

    protected SceneTest()
    {
        Engine.Unload();
        UnityEngine.Random.InitState(1);
        Console.SetOut(log);
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Engine.Unload();
        Console.SetOut(output);
        Console.SetError(errorOutput);
    }

    /// <summary>
    /// Builds the example's battle scene and runs its first frame.
    /// </summary>
    protected static Enemy Start(string enemyName)
    {
        Engine.Unload();
        Enemy enemy = Battle.Build(enemyName);
        Engine.Frames(1);
        return enemy;
    }

    protected static void Press(KeyCode key)
    {
        Engine.Hold(key);
        Engine.Frames(1);
        Engine.Hold();
    }

    protected static Bullet[] Bullets()
    {
        return FightManager.Instance.GetComponentsInChildren<Bullet>();
    }
}
