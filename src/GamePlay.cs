/*
 * Runs one parking level. A coroutine sets up the camera, car, level timer and parking spots, then
 * counts down, unlocks the car's physics and sets the static GameStart flag. Spots in parkingArea
 * are visited in array order, and the current one is at index totalParking - ParkingAreaLeft;
 * Update points the arrow and distance text at it. ParkingTrigger calls spotParked when the car
 * settles in a spot, which counts the spot through playAnimation and ends the level once none are
 * left, while collisioneffect takes one of three lives. The end-of-level methods freeze the car,
 * show a UI panel through SetActiveItem, add to the stored TotalScore and show an interstitial ad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Two cameras. changeCamera enables one of cam_[0] and cam_[1], together with its
    /// AudioListener, and disables the other.
    /// </summary>
    public GameObject[] cam_;
    /// <summary>
    /// Panels toggled by index through SetActiveItem. In this class, 0 is shown on completion, 1 on
    /// failure, 2 on completing Level20, 3 on pause, 4 on time up, 5 and 7 during play, and 6
    /// during the countdown.
    /// </summary>
    public GameObject[] UI;
    /// <summary>
    /// Spots in the order they must be parked. The first child of each spot is the ground piece
    /// that becomes parkingBG.
    /// </summary>
    public GameObject[] parkingArea;
    /// <summary>
    /// Only Players[CarNumber - 1] is used, and loadCar sets CarNumber to 1.
    /// </summary>
    public GameObject[] Players;
    public GameObject arrow;
    public GameObject shadow;
    /// <summary>
    /// Static, so it survives scene loads; Start resets it to false. LeveComplete and levelFailed
    /// clear it so each can end a level only once.
    /// </summary>
    public static bool GameStart = false;
    public static float heightLimit;
    public static float totalContainer = 0;
    public static float totalObject = 0;
    /// <summary>
    /// Starts at parkingArea.Length in loadConfigure and drops by one for each parked spot in
    /// playAnimation.
    /// </summary>
    public static int ParkingAreaLeft;

    /// <summary>
    /// Camera distance and height per car, in row CarNumber - 1. With car 1, both camera scripts
    /// get distance 6 and height 3.
    /// </summary>
    private float[,] cameraP = new float[,] { { 6, 3 }, { 6, 3 } };

    /// <summary>
    /// Selects the camera that changeCamera enables next; it flips on every call.
    /// </summary>
    private bool camA = true;
    private Image CollisionSprite;
    private Text TargetText;
    private Text PText;

    public static GameObject respawnObject;
    public static GameObject parkingBG;
    Material skyBoxMaterial;

    private int CarNumber = 0;
    private int currentlevel;
    /// <summary>
    /// Indexed by currentlevel - 1, so it covers levels 1 to 20. carReset reads it only to choose
    /// the yaw offset.
    /// </summary>
    private int[] levelTarget = new int[]{10, 20, 40, 40, 45, 45, 50, 65, 65, 70, 70, 75, 75, 80, 80, 85, 90, 90, 100, 110};
                                        
    /// <summary>
    /// Base seconds per car (row) and level (column). loadGameAssets adds 20, so car 1 on level 3
    /// starts with 40 + 20 = 60 seconds.
    /// </summary>
    private int[,] levelTimer = new int[,]{{40, 45, 40, 60, 45, 55, 65, 85, 70, 75, 85, 135, 105, 105, 115, 170, 250, 340, 450, 380 }, 
                                            { 70, 85, 130, 140, 170, 170, 220, 260, 240, 240, 260, 290, 330, 150, 370, 480,420, 420, 490, 490 }};

    private int totalParking;
    private int totalParked;
    private int life;

    private Text Distance_Text;
    private bool vehicleInMotion = false;

    private float counter;
    private GameObject closest;
    private GameObject player;
    /// <summary>
    /// Flips on every parked spot, so it is true after an odd number of spots.
    /// </summary>
    public bool takeLoad = false;

    private bool alternate;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Copy of the stored "Admob" value taken by RequestInterstitial. It picks which interstitial
    /// unit is requested and is compared again in ShowInterstitial.
    /// </summary>
    private string admobid;

    /// <summary>
    /// Achievement identifiers that Achivement passes to Social.ReportProgress.
    /// </summary>
    private string achievement1 = "ACHIEVEMENT_ID_1";
    private string achievement2 = "ACHIEVEMENT_ID_2";
    private string achievement3 = "ACHIEVEMENT_ID_3";
    private string achievement4 = "ACHIEVEMENT_ID_4";
    private string achievement5 = "ACHIEVEMENT_ID_5";

    void Start()
    {
        // Requests an interstitial about four seconds before the end of Initializ tries to show
        // one, so the ad has time to load.
        RequestInterstitial();
        GameStart = false;
        // Volumes come from PlayerPrefs, and a key that was never saved reads as 0.
        MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");
        MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXVolumeLevel");
        StartCoroutine(Initializ());
        RenderSettings.ambientLight = new Color32(165, 179, 184, 255);//Slateish
    }

    void Update()
    {    
        // Keeps the index in range. After the last spot, ParkingAreaLeft is 0 and the index would
        // equal parkingArea.Length.
        if (totalParking - ParkingAreaLeft < parkingArea.Length)
        {
            arrow.transform.LookAt(parkingArea[totalParking - ParkingAreaLeft].transform);
            Vector3 target = Players[CarNumber - 1].transform.position - parkingArea[totalParking - ParkingAreaLeft].transform.position;
            // Uses the squared distance, scaled and rounded to two decimals. For example, 12345 /
            // 10000 * 100 = 123.45, which rounds to 123 and gives 1.23.
            float dist = Mathf.Round(target.sqrMagnitude / 10000 * 100) / 100;
            Distance_Text.text = dist + "";
        }

        // Escape leaves for level selection through Level, which also restores the time scale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Level();
        }
    }

    IEnumerator Initializ()
    {
        // The order matters. loadCar sets CarNumber, which loadGameAssets uses to index cameraP
        // and levelTimer. loadGameAssets finds PText, which onNewTarget writes when loadConfigure
        // calls it.
        changeCamera();
        loadCar();
        loadGameAssets();
        loadConfigure();
        // Only UI[6] is visible during the countdown. Its first child text reads 3, 2, 1 and then
        // GO!, one second apart.
        SetActiveItem(new int[] { 6 });
        yield return new WaitForSeconds(0.01f);
        UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "3";
        yield return new WaitForSeconds(1f);
        UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "2";
        yield return new WaitForSeconds(1f);
        UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1";
        yield return new WaitForSeconds(1f);
        UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "GO!";
        yield return new WaitForSeconds(1f);
        // The car has been kinematic since loadCar, so it cannot move before this point.
        Players[CarNumber - 1].rigidbody.isKinematic = false;
        GameStart = true;

        ShowInterstitial();
        SetActiveItem(new int[] { 5, 7 });

        // A new interstitial is requested right after one is shown, so the next ShowInterstitial
        // has a fresh ad to use.
        RequestInterstitial();
    }

    public void loadCar()
    {
        CarNumber = 1;
        // Places car 1 at this object's pose and freezes it. It then makes this object the car's
        // child, which lets carReset reach the car as transform.parent.
        Players[CarNumber - 1].transform.rotation = transform.rotation;
        Players[CarNumber - 1].transform.position = transform.position;
        Players[CarNumber - 1].rigidbody.isKinematic = true;
        transform.parent = Players[CarNumber - 1].transform;
        // ParkingTrigger reads this static car for its speed and forward raycast.
        ParkingTrigger.PlayerCar = Players[CarNumber - 1];
        GameStart = true;
    }

    public void loadGameAssets()
    {
        PlayerCameraATM._distance = cameraP[CarNumber - 1, 0];
        PlayerCameraATM._height = cameraP[CarNumber - 1, 1];
        PlayerCamera._distance = cameraP[CarNumber - 1, 0];
        PlayerCamera._height = cameraP[CarNumber - 1, 1];

        // Takes the level number from the scene name split on 'l'. "Level7" splits into "Leve" and
        // "7", which gives 7, so the name must have a single lowercase l, placed right before the
        // number.
        string levelstr = Application.loadedLevelName;
        string[] levelPart = levelstr.Split('l');
        currentlevel = int.Parse(levelPart[1]);
        timer.currentLevel = currentlevel;
        timer.timeLeft = levelTimer[CarNumber - 1, currentlevel - 1]+20;
        // The collision image stays hidden until collisioneffect flashes it.
        CollisionSprite = GameObject.Find("CollisionSprite").GetComponent<Image>();
        CollisionSprite.enabled = false;

        for (int i = 0; i < parkingArea.Length; i++)
        {
            if (CarNumber == 1)
            {
                // The arrow's height depends on the car: 2.5 for car 1 and 1.7 for car 2.
                arrow.transform.localPosition = new Vector3(0, 2.5f, 0);
            }
            if (CarNumber == 2)
            {
                arrow.transform.localPosition = new Vector3(0, 1.7f, 0);
            }
        }
        // Each level starts with three lives, and collisioneffect takes one each time it runs.
        life = 3;
        PText = GameObject.Find("P_txt").GetComponent<Text>();
        Distance_Text = GameObject.Find("Distance_mesh").GetComponent<Text>();
        // The first spot's ground piece starts out yellow. ParkingTrigger recolours parkingBG as
        // the car enters, leaves and settles.
        parkingBG = parkingArea[0].transform.GetChild(0).gameObject;
        parkingBG.renderer.material.color = Color.yellow;
        shadow.SetActive(true);
    }

    public void loadConfigure()
    {
        totalParking = parkingArea.Length;
        ParkingAreaLeft = totalParking;
        Debug.Log(totalParking + " " + ParkingAreaLeft);
        onNewTarget();
    }

    public void onNewTarget()
    {
        // With no spots left, the index below would be totalParking, which is out of range.
        if (ParkingAreaLeft == 0)
        {
            return;
        }
        for (int i = 0; i < totalParking; i++)
        {
            parkingArea[i].SetActive(false);
            alternate = !alternate;
            if (alternate)
            {
                if (CarNumber == 1)
                {
                }
                if (CarNumber == 2)
                {
                }
            }
        }
        // Every spot was hidden above, so only the current spot is active.
        parkingArea[totalParking - ParkingAreaLeft].SetActive(true);
        // Shows lives, then spots left. For example, 3 lives and 5 spots give "3  /  P : 5".
        PText.text = life + "  /  P : " + ParkingAreaLeft;
    }

    public void spotParked()
    {
        // playAnimation runs at once up to its first yield, so ParkingAreaLeft is already lower
        // when the check below runs.
        StartCoroutine(playAnimation());
        if (ParkingAreaLeft != 0)
        {
            parkingArea[totalParking - ParkingAreaLeft].SetActive(true);
            // Clears the static flag so ParkingTrigger on the new spot can start its own
            // countdown. The new spot's ground piece then becomes parkingBG.
            ParkingTrigger.parked = false;
            parkingBG = parkingArea[totalParking - ParkingAreaLeft].transform.GetChild(0).gameObject;
        }
    }

    //Collider
    public IEnumerator collisioneffect()
    {
        // The life is taken before the 1.5 s flash, but failure waits until the flash ends.
        life--;
        PText.text = life + "  /  P : " + ParkingAreaLeft;
        CollisionSprite.enabled = true;
        yield return new WaitForSeconds(1.5f);
        CollisionSprite.enabled = false;
        if (life <= 0)
        {
            levelFailed();
        }
    }

    /// <summary>
    /// Shows only the UI entries whose indices appear in obj and hides all the others. Indices
    /// outside UI are ignored, and an empty array hides everything.
    /// </summary>
    public void SetActiveItem(int[] obj)
    {
        for (int i = 0; i < UI.Length; i++)
        {
            UI[i].SetActive(false);
            for (int j = 0; j < obj.Length; j++)
            {
                if (obj[j] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the element at 1-based position CarNumber active and destroys every other one. With
    /// CarNumber 1, only the first element survives.
    /// </summary>
    public void DeleteUnusedItem(GameObject[] obj)
    {
        int j = 0;
        foreach (GameObject g in obj)
        {
            j++;
            if (j == CarNumber)
            {
                g.SetActive(true);
            }
            else
            {
                Destroy(g);
            }
        }
    }

    public void carReset()
    {
        // Does nothing before the countdown ends or after the level is over.
        if (GameStart == true)
        {
            float yawOffset = 0;
            // Every entry in levelTarget is non-zero, so yawOffset is always 180 and the car faces
            // opposite the respawn point's yaw.
            if (levelTarget[currentlevel-1] == 0)
            {
                yawOffset = 0;
            }
            else
            {
                yawOffset = 180;
            }
            // Moves the car, which is this object's parent since loadCar, to respawnObject, 2
            // units higher. Velocities are cleared first, and only the yaw is kept, so it lands
            // level and at rest.
            gameObject.transform.parent.rigidbody.velocity = Vector3.zero;
            gameObject.transform.parent.rigidbody.angularVelocity = Vector3.zero;
            gameObject.transform.parent.transform.eulerAngles = new Vector3(0, respawnObject.transform.eulerAngles.y+yawOffset, 0);
            gameObject.transform.parent.transform.position = new Vector3(respawnObject.transform.position.x, respawnObject.transform.position.y + 2, respawnObject.transform.position.z);
        }
    }

    //Button
    public void Pause()
    {
        ShowInterstitial();
        Debug.Log("Pause");
        // A zero time scale also freezes physics and WaitForSeconds coroutines. Retry, Level (and
        // so the Escape key) and Menu set it back to 1 before loading, because the value survives
        // scene loads.
        Time.timeScale = 0;
        // Only the pause panel, UI[3], stays visible.
        SetActiveItem(new int[] { 3 });
    }

    public void Resume()
    {
        Debug.Log("Resume");
        Time.timeScale = 1;
        SetActiveItem(new int[] { 5,7});
        // Asks for a fresh interstitial, because Pause may have shown the previous one.
        RequestInterstitial();
    }

    public void Next()
    {
        Debug.Log("Next");
        // Loads the next scene by build index, so the level scenes must be consecutive in build
        // order.
        int currentLevel = Application.loadedLevel;
        Application.LoadLevel(currentLevel + 1);
    }

    public void Retry()
    {
        Time.timeScale = 1;
        // Reloading the scene by name restarts every object in it, and Start resets the static
        // GameStart.
        Application.LoadLevel(Application.loadedLevelName);
        Debug.Log("Retry");
    }

    public void Level()
    {
        Debug.Log("Level");
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void Menu()
    {
        Debug.Log("Menu");
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void LeveComplete()
    {
        if (GameStart == true)
        {
            // GameStart is cleared first, so a second call does nothing.
            GameStart = false;
            Players[CarNumber - 1].rigidbody.isKinematic = true;
            int levelCompleted = PlayerPrefs.GetInt("LevelCompleted");
            // LevelCompleted rises by one on every completion, including replays of a level
            // already finished.
            PlayerPrefs.SetInt("LevelCompleted", levelCompleted + 1);
            if (Application.loadedLevelName == "Level20")
            {
                SetActiveItem(new int[] { 2 });
            }
            else
            {
                // Levels before the last show UI[0]; the last shows UI[2] above.
                SetActiveItem(new int[] { 0 });
            }
            // Achivement reads TotalScore before this level's score is added below.
            Achivement();
            ShowInterstitial();
            // For example, 5 spots, 2 lives and 30.7 s left give 5000 + 1000 + 30 * 20 = 6600.
            int score = totalParked * 1000 + life * 500 + (int)timer.timeLeft * 20;
            int totScore = PlayerPrefs.GetInt("TotalScore") + score;
            PlayerPrefs.SetInt("TotalScore", totScore);
            Text score_txt = GameObject.Find("score_txt").GetComponent<Text>();
            score_txt.transform.localScale = new Vector2(0.85f, 0.85f);
            score_txt.text = "Score : " + score;
        }
    }

    public IEnumerator playAnimation()
    {
        // Freezes the car for 0.1 s while the spot is counted, and updates the lives and spots
        // text.
        Players[CarNumber - 1].rigidbody.isKinematic = true;
        ParkingAreaLeft--;
        totalParked++;
        takeLoad = !takeLoad;

        PText.text = life + "  /  P : " + ParkingAreaLeft;
        yield return new WaitForSeconds(0.1f);
        Players[CarNumber - 1].rigidbody.isKinematic = false;
        // The last spot ends the level: it fails if no lives remain and completes otherwise.
        if (ParkingAreaLeft == 0)
        {
            if (life <= 0)
            {
                Debug.Log("levelFaild");
                levelFailed();
            }
            else
            {
                Debug.Log("LeveComplete");
               LeveComplete();
            }
        }
    }

    public void Timeup()
    {
        ShowInterstitial();
        Players[CarNumber - 1].rigidbody.isKinematic = true;
        GameStart = false;
        SetActiveItem(new int[] { 4 });
        Text score_txt = GameObject.Find("score_txt").GetComponent<Text>();
        // Time running out scores only 1000 per parked spot, with no bonus for lives or time.
        int score = totalParked * 1000;
        int totScore = PlayerPrefs.GetInt("TotalScore") + score;
        PlayerPrefs.SetInt("TotalScore", totScore);
        score_txt.transform.localScale = new Vector2(0.85f, 0.85f);
        score_txt.text = "Score : " + score;
    }

    public void levelFailed()
    {
        // Like LeveComplete, this counts once per play: a level that has already ended stays as
        // it is.
        if (GameStart == false)
        {
            return;
        }
        ShowInterstitial();
        GameStart = false;
        SetActiveItem(new int[] { 1 });
        Players[CarNumber - 1].rigidbody.isKinematic = true;
        Text score_txt = GameObject.Find("score_txt").GetComponent<Text>();
        if (life <= 0) 
        {
            life = 0;
        }
        // A failed level scores 1000 per parked spot, and the score is still added to TotalScore.
        int score = totalParked * 1000;
        score_txt.transform.localScale = new Vector2(0.85f, 0.85f);
        score_txt.text = "Score : " + score;
        int totScore = PlayerPrefs.GetInt("TotalScore") + score;
        PlayerPrefs.SetInt("TotalScore", totScore);
    }

    /// <summary>
    /// Only one Camera and one AudioListener are enabled at a time. Initializ calls this once while
    /// camA is true, so play starts on cam_[0].
    /// </summary>
    public void changeCamera()
    {
        cam_[0].GetComponent<Camera>().farClipPlane = 600;
        cam_[1].GetComponent<Camera>().farClipPlane = 600;

        if (camA == true)
        {
            cam_[0].GetComponent<Camera>().enabled = true;
            cam_[1].GetComponent<Camera>().enabled = false;
            cam_[0].GetComponent<AudioListener>().enabled = true;
            cam_[1].GetComponent<AudioListener>().enabled = false;
            camA = !camA;
            cam_[0].GetComponent<Camera>().farClipPlane = 600;
        }
        else
        {
            cam_[0].GetComponent<Camera>().enabled = false;
            cam_[1].GetComponent<Camera>().enabled = true;
            cam_[0].GetComponent<AudioListener>().enabled = false;
            cam_[1].GetComponent<AudioListener>().enabled = true;
            camA = !camA;
        }
    }

    //AD
    public void AD1()
    {
        Debug.Log("AD1");
        // Opens a store page. AD4 opens the same page as AD1.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.BlockyCarParking");
    }

    public void AD2()
    {
        Debug.Log("AD2");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.boatparking");
    }
    public void AD3()
    {
        Debug.Log("AD3");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniperjunglehunting");
    }

    public void AD4()
    {
        Debug.Log("AD4");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.BlockyCarParking");
    }

    public void AD5()
    {
        Debug.Log("AD5");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ballbalance");
    }

    /// <summary>
    /// Reports each achievement at 100 percent when its threshold is met and the local user is
    /// authenticated. The thresholds are Car1Level 10 and 20 and TotalScore 100000, 200000 and
    /// 500000. Each check is independent, so a TotalScore of 250000 reports both of the first two
    /// score achievements on every call.
    /// </summary>
    private void Achivement()
    {
         int Car1Level = PlayerPrefs.GetInt("Car1Level");
         if (Car1Level >= 10 && Social.localUser.authenticated)
         {
             Social.ReportProgress(achievement1, 100f, success => {
                 if (success)
                     Debug.Log("You've successfully logged in");
                 else
                     Debug.Log("Login failed for some reason");
             });
         }
         if (Car1Level >= 20 && Social.localUser.authenticated)
         {
             Social.ReportProgress(achievement2, 100f, success => {
                 if (success)
                     Debug.Log("You've successfully logged in");
                 else
                     Debug.Log("Login failed for some reason");
             });
         }
         int tot = PlayerPrefs.GetInt("TotalScore");
         if (tot >= 100000 && Social.localUser.authenticated)
         {
             Social.ReportProgress(achievement3, 100f, success => {
                 if (success)
                     Debug.Log("You've successfully logged in");
                 else
                     Debug.Log("Login failed for some reason");
             });
         }
         if (tot >= 200000 && Social.localUser.authenticated)
         {
             Social.ReportProgress(achievement4, 100f, success => {
                 if (success)
                     Debug.Log("You've successfully logged in");
                 else
                     Debug.Log("Login failed for some reason");
             });
         }
         if (tot >= 500000 && Social.localUser.authenticated)
         {
             Social.ReportProgress(achievement5, 100f, success => {
                 if (success)
                     Debug.Log("You've successfully logged in");
                 else
                     Debug.Log("Login failed for some reason");
             });
         }
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // Creates a top banner, attaches handlers that only print, and loads it with the shared
        // request.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        bannerView.LoadAd(createAdRequest());
  
    }

    private void RequestInterstitial()
    {
        // The unit is chosen from the stored value. ShowInterstitial swaps that value after each
        // shown ad, so successive requests alternate between the two units.
        admobid = PlayerPrefs.GetString("Admob");
        string adUnitId;
        if (admobid == "SG")
        {
            adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_1";
        }
        else
        {
            adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_2";
        }


        // The ad this one replaces is released first.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);

        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
  
        interstitial.LoadAd(createAdRequest());
      
    }

    /// <summary>
    /// Builds the request used for both banner and interstitial. It registers test devices, adds a
    /// keyword and targeting values, and marks the request as not child-directed.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    private void ShowInterstitial()
    {
        // interstitial must already exist, which holds because Start requests one first. An ad
        // that has not loaded is skipped and the stored value stays unchanged.
        if (interstitial.IsLoaded()) 
        {
            if (admobid == "SG")
            {
                PlayerPrefs.SetString("Admob", "Testing");
            }
            else
            {
                PlayerPrefs.SetString("Admob", "SG");
            }
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    /// <summary>
    /// The banner and interstitial handlers only print the event; none of them changes game state.
    /// </summary>
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
}
