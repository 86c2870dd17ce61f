// The engine's part of the start and no more: the data path, the boot object "Logic" with ProjectMain, and the
// frame loop. Usage: Launcher [frames=300]; UNITY_DATA_PATH overrides the data folder (default: the repo's Assets/).
// Exceptions in callbacks are logged by the player loop as the engine logs them; the exit code is 1 if any was.
using System;
using System.IO;
using UnityEngine;

public static class Launcher
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("UNITY_DATA_PATH")))
        {
            string dir = AppContext.BaseDirectory;
            while (dir != null && !(Directory.Exists(Path.Combine(dir, "Assets")) && Directory.Exists(Path.Combine(dir, "src"))))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Application.dataPath = Path.Combine(dir ?? Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
        }
        new GameObject("Logic").AddComponent<ProjectMain>();
        for (int i = 0; i < frames && !PlayerLoop.IsQuitRequested; i++)
        {
            PlayerLoop.RunFrame();
        }
        return PlayerLoop.ExceptionCount > 0 ? 1 : 0;
    }
}
