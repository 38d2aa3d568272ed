// Stand-in for the Unity player: opens the Cover scene and runs typed commands, one a line, from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line))
        {
        }
    }
}
