using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's statics, prefs and scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh game would: empty prefs, time scale 1, signed out, then the scene of Level1
/// loaded by the example, which has not run a frame yet.
/// </summary>
public abstract class LevelTest
{
    protected GamePlay gamePlay;
    protected readonly StringWriter output = new StringWriter();

    protected LevelTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Social.localUser.authenticated = false;
        GamePlay.GameStart = false;
        Console.SetOut(output);
        gamePlay = LevelScene.Load("Level1");
    }

    protected GameObject car { get { return gamePlay.Players[0]; } }

    /// <summary>
    /// Runs past the countdown: the car is released at about 4 s.
    /// </summary>
    protected static void Go()
    {
        LevelScene.Run(4.5f);
    }

    protected void Park(int spot)
    {
        LevelScene.DriveOnto(gamePlay, gamePlay.parkingArea[spot]);
        LevelScene.Run(3.5f);
    }

    protected void Collide()
    {
        gamePlay.StartCoroutine(gamePlay.collisioneffect());
    }

    protected void AssertOnlyUI(params int[] shown)
    {
        Assert.Equal(shown, Enumerable.Range(0, gamePlay.UI.Length).Where(i => gamePlay.UI[i].activeInHierarchy));
    }

    /// <summary>
    /// The level ended: only the given panel shows, the car is held and the score is shown and saved.
    /// </summary>
    protected void AssertEndedOn(int panel, int score)
    {
        AssertOnlyUI(panel);
        Assert.True(car.rigidbody.isKinematic);
        Assert.Equal("Score : " + score, LevelScene.Hud("score_txt"));
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
    }

    protected Color Background(int spot)
    {
        return gamePlay.parkingArea[spot].transform.GetChild(0).renderer.material.color;
    }

    protected ParkingTrigger Trigger(int spot)
    {
        return gamePlay.parkingArea[spot].transform.GetChild(1).GetComponent<ParkingTrigger>();
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, actual.x + " " + actual.y + " " + actual.z);
    }
}

public class LevelFeatures : LevelTest
{
    [Fact]
    public void StartingALevelSetsItUpAndCountsDownToGo()
    {
        gamePlay = LevelScene.Load("Level20");
        PlayerPrefs.SetFloat("VolumeLevel", 0.5f);
        PlayerPrefs.SetFloat("SFXVolumeLevel", 0.25f);
        LevelScene.Run(0.5f);
        Assert.Equal(0.5f, MasterAudio.PlaylistMasterVolume);
        Assert.Equal(0.25f, MasterAudio.MasterVolumeLevel);
        Assert.Contains("LoadAd ", output.ToString());
        Assert.True(gamePlay.cam_[0].GetComponent<Camera>().enabled && gamePlay.cam_[0].GetComponent<AudioListener>().enabled);
        Assert.False(gamePlay.cam_[1].GetComponent<Camera>().enabled || gamePlay.cam_[1].GetComponent<AudioListener>().enabled);
        Assert.All(gamePlay.cam_, c => Assert.Equal(600, c.GetComponent<Camera>().farClipPlane));
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.True(car.rigidbody.isKinematic);
        AssertOnlyUI(6);
        Text countdown = gamePlay.UI[6].transform.GetChild(0).GetComponent<Text>();
        Assert.Equal("3", countdown.text);
        Assert.InRange(timer.timeLeft, 399f, 400f);
        Assert.Equal(new[] { true, false, false }, gamePlay.parkingArea.Select(s => s.activeInHierarchy));
        Assert.Equal(Color.yellow, Background(0));
        Assert.Equal("3  /  P : 3", LevelScene.Hud("P_txt"));
        foreach (string count in new[] { "2", "1", "GO!" })
        {
            LevelScene.Run(1);
            Assert.Equal(count, countdown.text);
        }
        LevelScene.Run(1);
        Assert.False(car.rigidbody.isKinematic);
        AssertOnlyUI(5, 7);
    }

    [Fact]
    public void TheArrowAndDistanceGuideToTheSpot()
    {
        LevelScene.Run(0.1f);
        car.transform.position = gamePlay.parkingArea[0].transform.position - new Vector3(300, 0, 0);
        LevelScene.Run(0.1f);
        Assert.Equal("9", LevelScene.Hud("Distance_mesh"));
        Assert.InRange(gamePlay.arrow.transform.eulerAngles.y, 89.9f, 90.1f);
    }

    [Fact]
    public void AStoppedCarFacingTheTopEdgeParksInThreeSeconds()
    {
        Go();
        LevelScene.DriveOnto(gamePlay, gamePlay.parkingArea[0]);
        Assert.Equal(Color.white, Background(0));
        Trigger(0).OnTriggerExit(car.GetComponent<Collider>());
        Assert.Equal(Color.yellow, Background(0));
        Trigger(0).OnTriggerEnter(car.GetComponent<Collider>());
        LevelScene.Run(0.5f);
        Assert.Equal((Color)new Color32(102, 255, 255, 255), Background(0));
        LevelScene.Run(1);
        Assert.Equal((Color)new Color32(255, 255, 51, 255), Background(0));
        LevelScene.Run(1);
        Assert.Equal((Color)new Color32(51, 255, 51, 255), Background(0));
        LevelScene.Run(1);
        Assert.Equal("3  /  P : 2", LevelScene.Hud("P_txt"));
        Assert.Equal(new[] { false, true, false }, gamePlay.parkingArea.Select(s => s.activeInHierarchy));
        Assert.Equal(Color.yellow, Background(1));
    }

    [Fact]
    public void ParkingEverySpotCompletesTheLevelOnce()
    {
        Go();
        LevelScene.Play(gamePlay);
        int score = 3 * 1000 + 3 * 500 + (int)timer.timeLeft * 20;
        AssertEndedOn(0, score);
        gamePlay.LeveComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void EachCollisionTakesALifeAndTheLastFailsTheLevel()
    {
        Go();
        Park(0);
        Collide();
        Assert.Equal("2  /  P : 2", LevelScene.Hud("P_txt"));
        Image sprite = GameObject.Find("CollisionSprite").GetComponent<Image>();
        Assert.True(sprite.enabled);
        LevelScene.Run(1.6f);
        Assert.False(sprite.enabled);
        Collide();
        LevelScene.Run(1.6f);
        AssertOnlyUI(5, 7);
        // Two hits on the last life fail the level once.
        Collide();
        Collide();
        LevelScene.Run(1.6f);
        AssertEndedOn(1, 1000);
    }

    [Fact]
    public void TheClockStandsWhilePausedAndEndsTheLevelOnceAtZero()
    {
        Go();
        Park(0);
        gamePlay.Pause();
        float left = timer.timeLeft;
        LevelScene.Run(10);
        Assert.Equal(left, timer.timeLeft);
        gamePlay.Resume();
        LevelScene.Run(left + 10);
        AssertEndedOn(4, 1000);
    }

    [Fact]
    public void CarResetPutsTheStillCarAboveTheRespawnPointTurnedRound()
    {
        Go();
        GamePlay.respawnObject.transform.eulerAngles = new Vector3(0, 90, 0);
        car.rigidbody.velocity = new Vector3(5, 0, 0);
        car.rigidbody.angularVelocity = new Vector3(0, 1, 0);
        gamePlay.carReset();
        Assert.Equal(GamePlay.respawnObject.transform.position + new Vector3(0, 2, 0), car.transform.position);
        Assert.Equal(new Vector3(0, 270, 0), car.transform.eulerAngles);
        Assert.Equal(Vector3.zero, car.rigidbody.velocity);
        Assert.Equal(Vector3.zero, car.rigidbody.angularVelocity);
    }

    [Fact]
    public void PauseShowsAnAdAndResumeRequestsAnother()
    {
        Go();
        output.GetStringBuilder().Clear();
        gamePlay.Pause();
        Assert.Equal(0, Time.timeScale);
        AssertOnlyUI(3);
        Assert.Contains("HandleInterstitialOpened", output.ToString());
        gamePlay.Resume();
        Assert.Equal(1, Time.timeScale);
        AssertOnlyUI(5, 7);
        Assert.Contains("LoadAd ", output.ToString());
    }

    [Fact]
    public void LeavingLoadsTheNextTheSameOrAMenuScene()
    {
        LevelScene.Run(0.1f);
        gamePlay.Next();
        Assert.Equal(2, Application.loadedLevel);
        foreach (var (leave, scene) in new (Action, string)[] { (gamePlay.Retry, "Level1"), (gamePlay.Level, "LevelSelection"), (gamePlay.Menu, "MainMenu") })
        {
            Time.timeScale = 0;
            leave();
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
        }
        gamePlay = LevelScene.Load("Level1");
        LevelScene.Run(0.1f);
        gamePlay.Pause();
        Input.Press(KeyCode.Escape);
        LevelScene.Run(0.1f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ChangeCameraFlipsCamerasAndBothFollowTheCar()
    {
        LevelScene.Run(0.1f);
        gamePlay.changeCamera();
        Assert.False(gamePlay.cam_[0].GetComponent<Camera>().enabled || gamePlay.cam_[0].GetComponent<AudioListener>().enabled);
        Assert.True(gamePlay.cam_[1].GetComponent<Camera>().enabled && gamePlay.cam_[1].GetComponent<AudioListener>().enabled);
        car.transform.eulerAngles = new Vector3(0, 90, 0);
        LevelScene.Run(0.1f);
        Assert.All(gamePlay.cam_, c => AssertNear(car.transform.position + new Vector3(-6, 3, 0), c.transform.position));
        gamePlay.changeCamera();
        Assert.True(gamePlay.cam_[0].GetComponent<Camera>().enabled && gamePlay.cam_[0].GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void StoreButtonsOpenStoreAddresses()
    {
        gamePlay.AD1();
        gamePlay.AD2();
        gamePlay.AD3();
        gamePlay.AD4();
        gamePlay.AD5();
        string[] opened = output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).ToArray();
        Assert.Equal(5, opened.Length);
        Assert.All(opened, l => Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", l));
    }

    [Fact]
    public void CompletionReportsEachAchievementReached()
    {
        Social.localUser.authenticated = true;
        PlayerPrefs.SetInt("Car1Level", 20);
        PlayerPrefs.SetInt("TotalScore", 500000);
        Go();
        LevelScene.Play(gamePlay);
        for (int i = 1; i <= 5; i++)
        {
            Assert.Contains("ReportProgress ACHIEVEMENT_ID_" + i + " 100", output.ToString());
        }
    }

    [Fact]
    public void EachShownAdSwitchesTheNextRequestToTheOtherUnit()
    {
        Go();
        Assert.Equal("SG", PlayerPrefs.GetString("Admob"));
        gamePlay.Pause();
        Assert.Equal("Testing", PlayerPrefs.GetString("Admob"));
        gamePlay.Resume();
        string[] units = output.ToString().Split('\n').Where(l => l.StartsWith("LoadAd ")).ToArray();
        Assert.Equal(new[] { "_2", "_1", "_2" }, units.Select(u => u.Trim().Substring(u.Trim().Length - 2)));
    }

    [Fact]
    public void DeleteUnusedItemKeepsOnlyTheChosenCarsItem()
    {
        LevelScene.Run(0.1f);
        GameObject[] items = { new GameObject("Item1"), new GameObject("Item2"), new GameObject("Item3") };
        items[0].SetActive(false);
        gamePlay.DeleteUnusedItem(items);
        Assert.True(items[0].activeInHierarchy);
        Assert.Null(GameObject.Find("Item2"));
        Assert.Null(GameObject.Find("Item3"));
    }
}

public class ParkingRules : LevelTest
{
    [Fact]
    public void NoCountdownWithAnOuterEdgeTouchedOrFacingAnythingElse()
    {
        Go();
        LevelScene.DriveOnto(gamePlay, gamePlay.parkingArea[0]);
        ParkingTrigger.Isouter_LeftCollider = true;
        LevelScene.Run(0.5f);
        Assert.Equal(Color.white, Background(0));
        ParkingTrigger.Isouter_LeftCollider = false;
        GameObject.Find("ParkedoutTopTrigger").name = "Wall";
        LevelScene.Run(0.5f);
        Assert.Equal(Color.white, Background(0));
    }

    [Fact]
    public void MovingAtACheckTurnsTheSpotRedAndALaterStopStillParks()
    {
        Go();
        LevelScene.DriveOnto(gamePlay, gamePlay.parkingArea[0]);
        LevelScene.Run(0.5f);
        car.rigidbody.velocity = new Vector3(1, 0, 0);
        LevelScene.Run(1);
        Assert.Equal(Color.red, Background(0));
        car.rigidbody.velocity = Vector3.zero;
        LevelScene.Run(3.5f);
        Assert.Equal("3  /  P : 2", LevelScene.Hud("P_txt"));
    }
}

public class EndingRules : LevelTest
{
    [Fact]
    public void LivesGoneByTheLastSpotFailTheLevelInsteadOfCompletingIt()
    {
        Go();
        Park(0);
        Park(1);
        LevelScene.DriveOnto(gamePlay, gamePlay.parkingArea[2]);
        LevelScene.Run(2.5f);
        Collide();
        Collide();
        Collide();
        LevelScene.Run(1.2f);
        AssertOnlyUI(1);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal("Score : 3000", LevelScene.Hud("score_txt"));
    }

    [Fact]
    public void TheLastLevelShowsItsOwnPanelAndNoTimeUpFollowsCompletion()
    {
        gamePlay = LevelScene.Load("Level20");
        Go();
        LevelScene.Play(gamePlay);
        AssertOnlyUI(2);
        timer.timeLeft = 0.05f;
        LevelScene.Run(1);
        AssertOnlyUI(2);
    }

    [Fact]
    public void CarResetBeforeTheStartDoesNothing()
    {
        gamePlay.carReset();
        Assert.Equal(new Vector3(0, 0, -10), car.transform.position);
    }

    [Fact]
    public void AnAdNotLoadedIsNeitherShownNorFlipped()
    {
        Go();
        gamePlay.Pause();
        output.GetStringBuilder().Clear();
        gamePlay.Pause();
        Assert.DoesNotContain("HandleInterstitialOpened", output.ToString());
        Assert.Equal("Testing", PlayerPrefs.GetString("Admob"));
    }

    [Fact]
    public void AchievementsNeedASignedInPlayerAndCountTheTotalSavedBefore()
    {
        PlayerPrefs.SetInt("Car1Level", 20);
        PlayerPrefs.SetInt("TotalScore", 500000);
        Go();
        LevelScene.Play(gamePlay);
        Assert.DoesNotContain("ReportProgress", output.ToString());

        gamePlay = LevelScene.Load("Level1");
        Social.localUser.authenticated = true;
        PlayerPrefs.SetInt("Car1Level", 10);
        PlayerPrefs.SetInt("TotalScore", 99000);
        Go();
        LevelScene.Play(gamePlay);
        Assert.Contains("ACHIEVEMENT_ID_1", output.ToString());
        Assert.DoesNotContain("ACHIEVEMENT_ID_2", output.ToString());
        Assert.DoesNotContain("ACHIEVEMENT_ID_3", output.ToString());
    }
}
