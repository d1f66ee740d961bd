/*
 * Starts the game on the stand-in engine and prints what the main screen shows.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Build must come first: it creates the camera, the canvas with FrameManager and the game
        // controller, and registers the Frames/MainFrame prefab that the screens load.
        Scene.Build();
        // Runs one second of frames at the default 1/60 s step, so Start and Update of the scene's
        // behaviours have run before anything is read.
        Engine.Run(1f);
        MainFrame main = FrameManager.Instance.GetFrame<MainFrame>();
        AudioSource music = AudioManager.Instance.MusicSource;
        Console.WriteLine("Main screen open: " + (main != null) + ", language " + GameController.Instance.gameLanguage);
        Console.WriteLine("Title sprite: " + main.title.sprite.name);
        Console.WriteLine("Music: " + music.clip.name + (music.isPlaying ? ", playing" : ", stopped") + (music.mute ? ", muted" : ""));
        Console.WriteLine("Level.json seeded: " + File.Exists(UtilPath.levelConfigPath) + " at " + UtilPath.levelConfigPath);
        Console.WriteLine("Set.json seeded: " + File.Exists(UtilPath.setConfigPath) + " at " + UtilPath.setConfigPath);
    }
}
