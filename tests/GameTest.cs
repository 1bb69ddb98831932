using UnityEngine;
using Xunit;

// The engine's state is static and ClientConn's port is fixed.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens a scene as the example does, drives it with the example's commands and reads
/// what the engine printed.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();
    protected readonly Host host = new Host(Engine.Frame);

    protected GameTest()
    {
        Console.SetOut(TextWriter.Synchronized(output));
    }

    protected string Printed => output.ToString();

    protected static void Open(string scene)
    {
        Engine.Clear();
        Engine.SceneBuilder = Scenes.Build;
        Scenes.Build(scene);
        Engine.Frame();
    }

    /// <summary>Runs frames until the socket thread's work shows.</summary>
    protected static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }
}
