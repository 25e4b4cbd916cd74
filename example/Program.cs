// The host's part, which Unity does for the game: it builds in code the scene that a level would load, runs
// its frames and plays the level as a player would, printing what the HUD shows.
// Start: dotnet run --project example -- Level1
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    public static void Main(string[] args)
    {
        GamePlay gamePlay = Load(args.Length > 0 ? args[0] : "Level1");
        Text countdown = gamePlay.UI[6].transform.GetChild(0).GetComponent<Text>();
        while (gamePlay.UI[6].activeInHierarchy)
        {
            string shown = countdown.text;
            Run(0.1f);
            if (countdown.text != shown)
            {
                Console.WriteLine("HUD countdown: " + countdown.text);
            }
        }
        Play(gamePlay);
        Console.WriteLine("HUD " + Hud("score_txt"));
    }

    /// <summary>
    /// Empties the scene and builds level `name` ("Level1" to "Level20", build index 1 to 20), as its scene
    /// holds it. The first frame starts it.
    /// </summary>
    public static GamePlay Load(string name)
    {
        Application.LoadLevel(name);
        Application.loadedLevel = int.Parse(name.Substring("Level".Length));
        GameObject car = Make("Car", null, 0, -10);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>().size = new Vector3(2, 2, 4);
        GamePlay gamePlay = Make("GamePlay", null, 0, 0).AddComponent<GamePlay>();
        gamePlay.Players = new[] { car };
        gamePlay.arrow = Make("Arrow", car, 0, -10);
        gamePlay.shadow = Make("Shadow", car, 0, -10);
        gamePlay.cam_ = new[] { Camera<PlayerCamera>("Camera"), Camera<PlayerCameraATM>("CameraATM") };
        gamePlay.UI = new GameObject[8];
        for (int i = 0; i < gamePlay.UI.Length; i++)
        {
            gamePlay.UI[i] = Make("UI" + i, null, 0, 0);
        }
        Make("Countdown", gamePlay.UI[6], 0, 0).AddComponent<Text>();
        // Each spot: its background (child 0), its trigger (child 1) and, 6 ahead, the top edge that the
        // parked car must face.
        gamePlay.parkingArea = new GameObject[3];
        for (int i = 0; i < gamePlay.parkingArea.Length; i++)
        {
            GameObject spot = gamePlay.parkingArea[i] = Make("Parking" + i, null, 20 * i, 30);
            Make("Background", spot, 20 * i, 30).AddComponent<Renderer>();
            GameObject trigger = Make("Trigger", spot, 20 * i, 30);
            trigger.AddComponent<ParkingTrigger>();
            trigger.AddComponent<Collider>().size = new Vector3(4, 4, 8);
            Make("ParkedoutTopTrigger", spot, 20 * i, 36).AddComponent<Collider>().size = new Vector3(4, 4, 1);
        }
        Make("CollisionSprite", null, 0, 0).AddComponent<Image>();
        foreach (string text in new[] { "P_txt", "Distance_mesh", "score_txt" })
        {
            Make(text, null, 0, 0).AddComponent<Text>();
        }
        Make("Timer", null, 0, 0).AddComponent<timer>();
        GamePlay.respawnObject = Make("Respawn", null, 0, -10);
        return gamePlay;
    }

    /// <summary>
    /// Parks in each spot in turn: drives onto it, stops and waits until it is done.
    /// </summary>
    public static void Play(GamePlay gamePlay)
    {
        foreach (GameObject spot in gamePlay.parkingArea)
        {
            DriveOnto(gamePlay, spot);
            Console.WriteLine("HUD distance " + Hud("Distance_mesh"));
            for (int frame = 0; frame < 50 && spot.activeInHierarchy; frame++)
            {
                Run(0.1f);
            }
            Console.WriteLine("HUD " + Hud("P_txt"));
        }
        Run(0.2f);
    }

    /// <summary>
    /// Puts the car, stopped, in the middle of the spot facing its top edge, and tells the spot's trigger, as
    /// the engine would. The drive there takes a frame, in which a spot that has just been shown starts.
    /// </summary>
    public static void DriveOnto(GamePlay gamePlay, GameObject spot)
    {
        Run(0.1f);
        GameObject car = gamePlay.Players[0];
        car.transform.position = spot.transform.position;
        car.transform.eulerAngles = Vector3.zero;
        car.rigidbody.velocity = Vector3.zero;
        spot.transform.GetChild(1).GetComponent<ParkingTrigger>().OnTriggerEnter(car.GetComponent<Collider>());
    }

    /// <summary>
    /// Runs frames of a tenth of a second for the given time.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 10); frame++)
        {
            MonoBehaviour.RunFrame(0.1f);
        }
    }

    public static string Hud(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static GameObject Camera<T>(string name) where T : Component, new()
    {
        GameObject camera = Make(name, null, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<T>();
        return camera;
    }

    private static GameObject Make(string name, GameObject parent, float x, float z)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent == null ? null : parent.transform;
        made.transform.position = new Vector3(x, 0, z);
        return made;
    }
}
