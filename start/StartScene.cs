// The start example: does the engine's part of starting the game. It builds the start scene's
// objects with their inspector fields, then runs frames and hands each line typed on standard input
// to the device (click PATH, type PATH TEXT, show, wait N).
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class StartScene
{
    /// <summary>
    /// The start scene: the GUI camera with the main panel, the object carrying GameMainObject and
    /// DataLoadManager, and the MainCamera-tagged object with Camera, SoundManager and AudioListener.
    /// </summary>
    public static GameMainObject Build()
    {
        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SoundManager>();
        mainCamera.AddComponent<AudioListener>();

        GameObject guiCamera = new GameObject("GUICamera");
        guiCamera.AddComponent<Camera>();
        GameObject panel = new GameObject("Panel");
        panel.transform.parent = guiCamera.transform;
        GameObject effCamera = new GameObject("EffectCamera");
        effCamera.AddComponent<Camera>();

        // Inactive until its inspector fields are set, so that Awake sees them as in Unity.
        GameObject gameMain = new GameObject("GameMain");
        gameMain.SetActive(false);
        gameMain.AddComponent<DataLoadManager>();
        GameMainObject main = gameMain.AddComponent<GameMainObject>();
        main.m_MainGUICamera = guiCamera.GetComponent<Camera>();
        main.m_MainPanel = panel.AddComponent<UIPanel>();
        main.m_EffCamera = effCamera.GetComponent<Camera>();
        main.m_bIsUsingLocalOrPatch = true;
        gameMain.SetActive(true);
        return main;
    }

    static void Main()
    {
        Build();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        while (!lines.IsCompleted)
        {
            string line;
            while (lines.TryTake(out line))
            {
                string output = Device.Execute(line);
                if (output != string.Empty)
                {
                    Console.WriteLine(output);
                }
            }
            Engine.Frame();
            Thread.Sleep((int)(Engine.Step * 1000));
        }
    }
}
