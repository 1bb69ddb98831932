// The start: does the engine's part. Opens the login scene, or the scene named on the command line,
// runs frames in real time (50 a second) and turns each line typed into engine events.
using System.Collections.Concurrent;
using UnityEngine;

Engine.SceneBuilder = Scenes.Build;
Scenes.Build(args.Length > 0 ? args[0] : "Login");
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;)
        lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

void Tick()
{
    Engine.Frame();
    Thread.Sleep(20);
}

var host = new Host(Tick);
while (!lines.IsCompleted)
{
    if (lines.TryTake(out string line))
        host.Do(line);
    else
        Tick();
}
