/*
 * Runs the game's front-end menu as one MonoBehaviour that draws every screen with immediate-mode
 * OnGUI, picking what to draw from the currentMenu string that SwitchMenu changes. Awake restores
 * saved settings and one-shot flags from PlayerPrefs, starts the ChangeLevel coroutine for the
 * last chosen level and counts completed challenges; Start then picks the first screen and starts
 * car loading. Choices reach the loaded level through static fields here and on GameSetup and
 * through PlayerPrefs keys. Selecting "playnow" makes OnGUI call Application.LoadLevel with
 * levelToLoad once CanLoadLevel allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The int values of these members are passed straight to Application.LoadLevel as build indices
/// and appended to PlayerPrefs keys such as "bestscore2" and "challenge_3_5", so reordering or
/// inserting members changes which scene loads and which saved data is read.
/// </summary>
public enum LevelType { SinglePlayer, VoidOfEvil, Desert, Green, Beach, Multiplayer, Desert2 }

public class MainMenuGUI : MonoBehaviour
{

    /// <summary>
    /// Static, so the chosen scene index survives scene loads; it is always written through
    /// ChangeLevel, which also persists it as "lastLevelToLoad".
    /// </summary>
    public static int levelToLoad = (int)LevelType.Desert;
    /// <summary>
    /// Static, so the real time recorded when loading starts is still readable after
    /// Application.LoadLevel replaces this scene.
    /// </summary>
    public static float levelLoadTime;
    public static bool isIPad = false;
    /// <summary>
    /// True means tilt steering; Awake derives it from the "useSlide" pref and OptionsWindow writes
    /// it back.
    /// </summary>
    private bool tiltInput;

    // build settings (check for std. version, or amazon version..)
    public static BuildSettings buildSettings
    {
        // Each read performs a new Resources.Load of the "BuildSettings" asset; nothing is cached
        // between accesses.
        get
        {
            return (BuildSettings)Resources.Load("BuildSettings", typeof(BuildSettings));
        }
    }

    public GUISkin skin;
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static MainMenuGUI SP; // singleton
    public Texture2D CDLogo;
    public Texture2D menuButtons;
    public Texture2D changeCarButton;
    public Texture2D creditsField;
    public GUIStyle nullstyle;

    private string gameFileName;
    private string gameURL;
    private string gameURL2;
    private string gameHost;

    /// <summary>
    /// Virtual canvas size that OnGUI maps onto the real screen; some menus change it to 510x335
    /// and the main menu resets it to 640x420.
    /// </summary>
    public float scaleWidth = 640;
    public float scaleHeight = 420;
    public static bool gameIsNotOffline = true;

    private Camera mainCamera;
    private Transform mainCameraTransform;
    public bool notEnoughCreditsRotation;

    private Garage garage;
    public GUIStyle customButton;
    /// <summary>
    /// Name of the screen OnGUI draws; the empty string and "mainmenu" both mean the main menu, and
    /// any unknown name also falls through to the main-menu branch.
    /// </summary>
    private string currentMenu = String.Empty;

    public Texture2D levelDesertSelected;
    public Texture2D levelGreenSelected;

    public Texture2D crashdriveCredit;

    private string errorMessage = string.Empty;

    private GUITexture blackFadeTexture;

    /// <summary>
    /// Nonzero when the menu was entered from a running level to change car, read once in Awake
    /// from "ChangingCarFromLevel".
    /// </summary>
    public int isInGame = 0;

    /// <summary>
    /// Layout size used in the rect arithmetic of the drawing code, separate from the scale canvas
    /// in scaleWidth and scaleHeight.
    /// </summary>
    public int widthAdjustment = 640;
    public int heightAdjustment = 420;

    public float gameVersion = 0.0f;
    private float bestScore = 0; // for current level
    private Texture2D lockImage;
    public Texture2D completedImage;

    public Texture2D trophyLockedImage;
    public Texture2D trophyImage;

    public GUITexture bgGUITexture;
    public Texture2D greenBGImage;
    public Texture2D desertBGImage;

    public AudioClip clickSound;

    /// <summary>
    /// Set once Application.LoadLevel has been called, so later OnGUI passes do not start the load
    /// again.
    /// </summary>
    private bool isLoadingLevel = false;

    private string nameInput = string.Empty;
    public Texture2D CD2_ad;

    /// <summary>
    /// Fixed at 18 by CheckChallenges: two playable levels times nine challenges each.
    /// </summary>
    int totalChallenges = 0;
    int completedChallenges;

    void Awake()
    {
        // The name is reset to "You" on every menu load, so the read in Start always gets this
        // value.
        PlayerPrefs.SetString("playerName", "You");
        // Both GameSetup flags are cleared on each menu load, so a mode chosen in an earlier
        // session does not carry over; the challenge windows set them again.
        GameSetup.ISMULTIPLAYER = false;
        GameSetup.RUNEVENTS = false;
        PlayerPrefs.SetInt("currentChallenge", 0);

        // The saved volume defaults to 1 when absent; Time.timeScale is restored in case a level
        // left the game paused or slowed.
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 1.0f);
        Time.timeScale = 1;

        SP = this;

        blackFadeTexture = GetComponent<GUITexture>();
        garage = GetComponent<Garage>();

        // Both Garage and this component must be on the same GameObject, or garage is null and
        // this line throws.
        lockImage = garage.lockImage;

        SGUI.InvalidateTextures();

        // Language and SGUI are set up only once per process; later menu loads only clear SGUI's
        // textures on the line above.
        if (!Language.isInitialized)
        {
            SGUI.Init();
            Language.Init("EN", this);
        }

        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            isIPad = true;
        }
        // "useSlide" defaults to 1, so a fresh install uses slide steering; any stored value other
        // than 1 selects tilt.
        tiltInput = PlayerPrefs.GetInt("useSlide", 1) != 1;

        mainCamera = Camera.main;
        mainCameraTransform = mainCamera.transform;

        // Stretches the background texture to the full screen in pixels, independent of the GUI
        // scale matrix.
        bgGUITexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        // levelToLoad is Desert at first, and the coroutine replaces it with the saved level only
        // after its 0.2 second wait, so bestScore on the next line is first read for Desert and
        // ChangeLevel reads it again for the saved level.
        levelToLoad = (int)LevelType.Desert;
        StartCoroutine(ChangeLevel(PlayerPrefs.GetInt("lastLevelToLoad", (int)LevelType.Desert)));

        bestScore = PlayerPrefs.GetInt("bestscore" + levelToLoad, 0);

        // One-shot flag: read, then cleared at once so a later plain menu load does not reopen the
        // garage.
        isInGame = PlayerPrefs.GetInt("ChangingCarFromLevel", 0);
        PlayerPrefs.SetInt("ChangingCarFromLevel", 0);

        // Runs only here, so the completed count shown in the menus stays fixed until this scene
        // is loaded again.
        CheckChallenges();
    }

    /// <summary>
    /// Opens a link by the method each platform supports, leaving full screen first on desktop
    /// players and the editor so the browser window can be seen.
    /// </summary>
    public static void FriendlyOpenURL(string url)
    {
        if (Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            Screen.fullScreen = false;
        }

        if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            // Backslashes are doubled before single quotes are escaped so the URL cannot close the
            // quoted JavaScript string; a URL containing it's becomes it\'s, and doing the steps
            // in the other order would double the backslash just added. A null URL becomes empty.
            string safeUrl = (url ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            Application.ExternalEval("window.open('" + safeUrl + "','" + safeUrl + "')");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android opens the link in an in-app web view from the EtceteraAndroid plugin instead
            // of the system browser.
            EtceteraAndroid.showCustomWebView(url, true, false);
        }
        else
        {
            Application.OpenURL(url);
        }
    }

    public void playClickSound()
    {
        // Uses the AudioSource attached to this GameObject; PlayOneShot lets rapid clicks overlap.
        audio.PlayOneShot(clickSound);
    }

    void CheckChallenges()
    {
        // Six challenge rows of three across the two levels checked below, giving 18, which equals
        // the 2 times 9 entries the loops visit.
        totalChallenges = 6 * 3;
        completedChallenges = 0;

        int[] completedChallengesPerLevel = new int[4];
        // Walks only Desert (2) and Green (3), so the per-level array of 4 is indexed by the enum
        // value directly.
        for (int level = (int)LevelType.Desert; level <= (int)LevelType.Green; level++)
        {
            for (int challenge = 1; challenge <= 9; challenge++)
            {
                if (CompletedChallenge(level, challenge))
                {
                    completedChallenges++;
                    completedChallengesPerLevel[level]++;
                }
            }
        }
    }

    /// <summary>
    /// A challenge counts as done only when its key "challenge_&lt;level&gt;_&lt;chal&gt;" holds
    /// exactly 1; for Green challenge 5 the key is "challenge_3_5", and a missing key reads as 0
    /// and counts as not done.
    /// </summary>
    bool CompletedChallenge(int level, int chal)
    {
        int result = PlayerPrefs.GetInt("challenge_" + level + "_" + chal, 0);
        if (result == 1)
        {
            // completed!
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Static so the analytics session starts once per process, even though this scene and Awake
    /// run again each time the player returns to the menu.
    /// </summary>
    private static bool startedFlurry = false;

    void Start()
    {
        if (!startedFlurry)
        {
            startedFlurry = true;
            if (buildSettings.IsAmazon())
            {
                FlurryAndroid.onStartSession("YOUR_FLURRY_AMAZON_API_KEY", false, false);
            }
            else
            {
                FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
            }
        }
        
        nameInput = PlayerPrefs.GetString("playerName", "You");
        // Car asset bundles load in the background; CanLoadLevel refuses to start a level until
        // AssetBundleLoader.carCount is above zero.
        StartCoroutine(AssetBundleLoader.LoadCars(this));
		   
        // Entering from a level to change car goes straight to the garage; otherwise a one-shot
        // "justPlayedChallenge" flag reopens the challenge list, and without either the main menu
        // shows.
        if (isInGame != 0)
        {
            SwitchMenu("garage");
        }
        else
        {
            if (PlayerPrefs.GetInt("justPlayedChallenge", 0) == 1)
            {
                PlayerPrefs.SetInt("justPlayedChallenge", 0);
                SwitchMenu("selectchallenge");
            }
            
        }
	
        StartCoroutine(WaitForAds());
    }

    IEnumerator WaitForAds()
    {
        // Polls the main-menu ad placement once; the coroutine then ends.
        bool chartboostAdShown = MINEVELChartboost.PollChartBoost(MINEVELChartboost.ChartBoostLocation.MainMenu);
        if (!chartboostAdShown)
        {
        }
        yield break;
    }

    IEnumerator ReportIOSINMOBI()
    {
        WWW www = new WWW("http://ma.mkhoj.com/downloads/trackerV1?adv_id=YOUR_INMOBI_ADVERTISER_ID&udid=" + SystemInfo.deviceUniqueIdentifier + "&app_id=YOUR_APP_ID&platform=iphone");
        yield return www;
        Debug.Log("IM:" + www.text);
    }

    /// <summary>
    /// Frees assets no longer referenced before switching to "playnow", which lets OnGUI load the
    /// level.
    /// </summary>
    public void StartedHost()
    {
        Resources.UnloadUnusedAssets();
        SwitchMenu("playnow");
    }

    public void JoinedGame()
    {
        Resources.UnloadUnusedAssets();
        SwitchMenu("playnow");
    }

    /// <summary>
    /// All three must hold: at least one car loaded, the scene's streamed data available and
    /// gameIsNotOffline still true.
    /// </summary>
    public static bool CanLoadLevel(int levelNR)
    {
        return AssetBundleLoader.carCount > 0 && Application.CanStreamedLevelBeLoaded(levelNR) && gameIsNotOffline;
    }

    public bool switching = false;

    /// <summary>
    /// Swaps the menu background and best score to another level behind a short fade and saves it
    /// as the last chosen level.
    /// </summary>
    public IEnumerator ChangeLevel(int to)
    {
        // A request made while a switch is still running is dropped, not queued, so fast double
        // clicks keep the first level chosen.
        if (switching)
        {
            yield break;
        }

        switching = true;

        Fade.use.Alpha(blackFadeTexture, 0.0f, 0.8f, 0.2f, EaseType.In);
        yield return new WaitForSeconds(0.2f);

        // Only Green has its own background; every other level, Desert included, uses the desert
        // image.
        bgGUITexture.texture = (to == (int)LevelType.Green) ? greenBGImage : desertBGImage;
        bgGUITexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        bestScore = PlayerPrefs.GetInt("bestscore" + to, 0);

        // Persisted so the next Awake reopens the menu on this level.
        PlayerPrefs.SetInt("lastLevelToLoad", to);
        levelToLoad = to;

        switching = false;
    }

    public void SetError(string msg)
    {
        errorMessage = msg;
    }

    public void SwitchMenu(string to)
    {
        // The screen being left is cleaned up first: leaving "garage" calls CloseGarage before the
        // new screen opens.
        if (currentMenu == "advanced")
        {
        }
        else if (currentMenu == "garage")
        {
            garage.CloseGarage();
        }

        currentMenu = to;
        // Going back to the main menu while isInGame is set turns into "playnow", so a player who
        // came from a level to change car returns to the level instead; the recursive call sees
        // currentMenu already empty and skips the garage close.
        if ((to == String.Empty) && (isInGame != 0))
        {
            SwitchMenu("playnow");
        }
        else if (to == "playnow")
        {
            // Before loading, the garage checks the selected car so the level starts with a car it
            // accepts.
            garage.CheckValidCar();
        }
        else if (to == "garage")
        {
            garage.OpenGarage();
        }
        else if (to == "credits")
        {
            Screen.fullScreen = false;
        }
        else if (to == "selectlevel")
        {

        }
    }

    /// <summary>
    /// Always false, so the full-size logo branch is the one drawn.
    /// </summary>
    public static bool IsSmallScreen()
    {
        return (false);
    }

    /// <summary>
    /// Both helpers return 0, so window positions in OnGUI are plain offsets on the virtual canvas.
    /// </summary>
    public static float ZeroOrCenterGUIWidth()
    {
        return 0;
    }
    public static float ZeroOrCenterGUIHeight()
    {
        return 0;
    }

    void OnGUI()
    {
        Matrix4x4 tempMat = GUI.matrix;

        // Maps the scaleWidth x scaleHeight canvas onto the screen; on a 1280x840 screen with
        // 640x420 the scale is 2 in both axes. A menu that changes scaleWidth during this pass
        // affects only the next OnGUI call, because the matrix is already built.
        GUI.matrix = Matrix4x4.TRS(
                          Vector3.zero, Quaternion.identity,
                          new Vector3(Screen.width / scaleWidth, Screen.height / scaleHeight, 1.0f)
                      );

        if (!Language.isInitialized)
        {
            return;
        }

        // While an error message is set, only the error box is drawn, and every other screen is
        // blocked until Close clears it.
        if (errorMessage != string.Empty)
        {
            GUI.Box(new Rect(10, 90, widthAdjustment - 20, heightAdjustment - 95), "Error", skin.box);
            GUI.Label(new Rect(widthAdjustment / 2 - 90, heightAdjustment / 2 - 15, 180, 50), errorMessage, skin.label);
            if (GUI.Button(new Rect(widthAdjustment / 2 - 40, heightAdjustment / 2 + 30, 80, 20), "Close", skin.button))
            {
                errorMessage = string.Empty;
            }
            return;
        }

        if ((currentMenu == string.Empty) || (currentMenu == "garage") || (currentMenu == "mainmenu"))
        {
            if (currentMenu == "garage")
            {
                // The garage view draws the credits panel inside a centered 640x420 group; with
                // the default layout size of 640x420 the group starts at 0,0, and the 100 unit
                // offset lifts the panel above the garage controls.
                GUI.BeginGroup(new Rect(widthAdjustment / 2 - 320, heightAdjustment / 2 - 210, 640, 420));
                int garageCompensation = 100;
                GUI.Label(new Rect(640 - creditsField.width, 420 - creditsField.height - garageCompensation, creditsField.width, creditsField.height), creditsField, customButton);
                SGUI.Label(new Rect(580, 392 - garageCompensation, 53, 25), "\\cE7C718FF" + APIFunctions.SP.GetCredits(), customButton);
                SGUI.Label(new Rect(640 - 180 + 10, 389 - garageCompensation, 75, 31), Language.Get("MAINMENU_CRASHDRIVE_CREDITS"), customButton);
                GUI.EndGroup();
            }
            else
            {
                GUI.Label(new Rect(widthAdjustment - creditsField.width, heightAdjustment - creditsField.height, creditsField.width, creditsField.height), creditsField, customButton);
                SGUI.Label(new Rect(widthAdjustment - 60, heightAdjustment - 28, 53, 25), "\\cE7C718FF" + APIFunctions.SP.GetCredits(), customButton);
                SGUI.Label(new Rect(widthAdjustment - 180 + 10, heightAdjustment - 31, 75, 31), Language.Get("MAINMENU_CRASHDRIVE_CREDITS"), customButton);
            }
        }

        // The garage draws its own GUI and this pass ends here, so GUI.skin is not set for it.
        if (currentMenu == "garage")
        {
            garage.ShowGUI();
            return;
        }

        GUI.skin = skin;

        if ((currentMenu == string.Empty) || (currentMenu == "mainmenu"))
        {

            if (IsSmallScreen())
            {
                GUI.Label(new Rect(widthAdjustment / 2 - CDLogo.width / 4, 0, CDLogo.width / 2, CDLogo.height / 2), CDLogo, customButton);
            }
            else
            {
                GUI.Label(new Rect(widthAdjustment / 2 - CDLogo.width / 2, 10, CDLogo.width, CDLogo.height), CDLogo, customButton);
            }
        }

        if (currentMenu == "advanced")
        {
            if (SGUI.Button(new Rect(0, 0, 150, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(String.Empty);
            }
        }
        else if (currentMenu == "selectSPMP")
        {
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 75, ZeroOrCenterGUIHeight() + 50, 490, 250), SelectSPMPWindow, Language.Get("MAINMENU_SELECTGAMEMODE"), skin.window);
            if (SGUI.Button(new Rect(240, 310, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
        }
        else if (currentMenu == "selectchallenge")
        {
            // This screen uses a smaller 510x335 canvas, which enlarges everything drawn from the
            // next pass on; the trailing spaces in the title are kept as written.
            scaleWidth = 510;
            scaleHeight = 335;
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 10, ZeroOrCenterGUIHeight() + 20, 490, 270 + 1), SelectChallengeWindow, Language.Get("MAINMENU_SELECTGAMEMODE") + "                    ", skin.window);
            if (SGUI.Button(new Rect(200, 290, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu("selectlevel");
            }
        }
        else if (currentMenu == "selectmultiplayer")
        {
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 10, ZeroOrCenterGUIHeight() + 20, 490, 250), SelectMultiplayerWindow, Language.Get("MAINMENU_SELECTGAMEMODE"), skin.window);
            if (SGUI.Button(new Rect(240, 310, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
        }
        else if (currentMenu == "playnow")
        {
            // The loading label keeps showing until the new scene replaces this one; if
            // CanLoadLevel stays false, for example with no cars loaded, the menu waits here.
            SGUI.Label(new Rect(50, 270, 410, 40), Language.Get("MAINMENU_LOADING_STARTINGGAME"), skin.label);
            // OnGUI runs several times per frame; this flag ensures LoadLevel is called only once,
            // and only when cars are loaded, the level's stream is ready and the game is online.
            if (!isLoadingLevel && CanLoadLevel(levelToLoad))
            {
                levelLoadTime = Time.realtimeSinceStartup;

                Application.LoadLevel(levelToLoad);
                isLoadingLevel = true;
            }
        }
        else if (currentMenu == "credits")
        {
            if (SGUI.Button(new Rect(0, 0, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 10, ZeroOrCenterGUIHeight() + 20, 490, 250), CreditsWindow, Language.Get("MAINMENU_CREDITS_BUTTON"), skin.window);
        }
        else if (currentMenu == "options")
        {
            scaleWidth = 510;
            scaleHeight = 335;
            if (SGUI.Button(new Rect(190, 275, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 10, ZeroOrCenterGUIHeight() + 20, 490, 250), OptionsWindow, Language.Get("MAINMENU_OPTIONS_BUTTON") + "                                     ", skin.window);
        }
        else if (currentMenu == "cdcredits")
        {
            if (SGUI.Button(new Rect(0, 0, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                // Restores the camera angle used by the main menu; the not-enough-credits screen
                // uses the same values when returning.
                mainCameraTransform.localEulerAngles = new Vector3(18, -4, mainCameraTransform.localEulerAngles.z);
                playClickSound();
                SwitchMenu(string.Empty);
            }
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth(), ZeroOrCenterGUIHeight() + 50, 640, 250), CrashdriveCreditsWindow, Language.Get("MAINMENU_CRASHDRIVE_CREDITS2"), skin.window);
        }
        else if (currentMenu == "needslogin")
        {
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth(), ZeroOrCenterGUIHeight() + 50, 640, 250), NeedLoginWindow, Language.Get("MAINMENU_WELCOME"), skin.window);
            if (SGUI.Button(new Rect(widthAdjustment / 2 - 80, heightAdjustment - 40, 160, 40), Language.Get("MAINMENU_CONTINUE_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
        }
        else if (currentMenu == "welcomescreen")
        {
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth(), ZeroOrCenterGUIHeight() + 50, 640, 250), WelcomeWindow, Language.Get("MAINMENU_WELCOME"), skin.window);
            if (SGUI.Button(new Rect(widthAdjustment / 2 - 80 - 150, ZeroOrCenterGUIHeight() + 290, 160, 40), Language.Get("MAINMENU_CONTINUE_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
            if (SGUI.Button(new Rect(widthAdjustment / 2 - 80 + 150, ZeroOrCenterGUIHeight() + 290, 160, 40), Language.Get("MAINMENU_UNLOCK_CARS"), skin.button))
            {
                playClickSound();
                SwitchMenu("garage");
            }
        }
        else if (currentMenu == "welcomeback")
        {
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth(), ZeroOrCenterGUIHeight() + 50, 640, 250), WelcomeBackWindow, Language.Get("MAINMENU_WELCOMEBACK"), skin.window);
            if (SGUI.Button(new Rect(widthAdjustment / 2 - 80 - 150, ZeroOrCenterGUIHeight() + 290, 160, 40), Language.Get("MAINMENU_CONTINUE_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
            if (SGUI.Button(new Rect(widthAdjustment / 2 - 80 + 150, ZeroOrCenterGUIHeight() + 290, 160, 40), Language.Get("MAINMENU_UNLOCK_CARS"), skin.button))
            {
                playClickSound();
                SwitchMenu("garage");
            }
        }
        else if (currentMenu == "notenoughcredits")
        {
            // The camera is turned every frame while this screen is open and set back to 18, -4
            // only when Back is pressed.
            mainCameraTransform.localEulerAngles = new Vector3(14, 20, mainCameraTransform.localEulerAngles.z);
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 75, ZeroOrCenterGUIHeight() + 5, 490, 125), NotEnoughCreditsWindow, Language.Get("MAINMENU_NOTENOUGHCREDITSTITLE"), skin.window);
            if (SGUI.Button(new Rect(120, 350, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                mainCameraTransform.localEulerAngles = new Vector3(18, -4, mainCameraTransform.localEulerAngles.z);
                SwitchMenu("garage");
            }
        }
        else if (currentMenu == "selectlevel")
        {
            scaleWidth = 510;
            scaleHeight = 335;
            SGUI.Window(0, new Rect(ZeroOrCenterGUIWidth() + 10, ZeroOrCenterGUIHeight() + 20, 490, 250), SelectLevelWindow, " Select level                                  ", skin.window);
            if (SGUI.Button(new Rect(175, 290, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), skin.button))
            {
                playClickSound();
                SwitchMenu(string.Empty);
            }
        }
        else
        {
            // Every name not handled above, including the empty string and "mainmenu", draws the
            // main menu at the full 640x420 canvas.
            scaleWidth = 640;
            scaleHeight = 420;
            GUI.Label(new Rect(0, heightAdjustment - menuButtons.height, menuButtons.width, menuButtons.height), menuButtons, customButton);
            if (GUI.Button(new Rect(widthAdjustment - changeCarButton.width + 2, heightAdjustment - changeCarButton.height - 43, changeCarButton.width, changeCarButton.height), changeCarButton, customButton))
            {
                playClickSound();
                SwitchMenu("garage");
            }
            // Drawn as a button only for its text; the click is handled by the image button above
            // it.
            SGUI.Button(new Rect(widthAdjustment - 124 - 105, heightAdjustment - 75 - 5, 300, 28), Language.Get("MAINMENU_CHANGECAR"), customButton);
            // The promotional image opens a store page chosen by platform and, on Android, by the
            // build settings asset.
            if (GUI.Button(new Rect(widthAdjustment - 280 - 93, heightAdjustment - 105 - 5, 180, 113), CD2_ad, nullstyle))
            {
                playClickSound();
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (buildSettings.IsAmazon())
                    {
                        FriendlyOpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.spilgames.evtenix.amazon.crashdrive2");
                    }
                    else
                    {
                        FriendlyOpenURL("https://play.google.com/store/apps/details?id=com.spilgames.evtenix.google.crashdrive2");
                    }
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    FriendlyOpenURL("https://itunes.apple.com/us/app/crash-drive-2/id728452378");
                }
                else
                {
                    FriendlyOpenURL("http://www.gameportal.example/multiplayer-games/crash-drive-2");
                }
            }
            SGUI.Label(new Rect(305, 300, 210, 22), "Crash Drive 2!", skin.label);
            // The extra button appears only while the video plugin reports a video ready, and
            // starts playback on click.
            if (MINEVELAdcolony.SP.HaveVideo())
            {
                if (GUI.Button(new Rect(10 + widthAdjustment - changeCarButton.width + 4, heightAdjustment - changeCarButton.height - 43 - 50, changeCarButton.width, changeCarButton.height), changeCarButton, customButton))
                {
                    playClickSound();
                    MINEVELAdcolony.SP.StartVideo();
                }
                SGUI.Button(new Rect(57 + widthAdjustment - 124 - 105, heightAdjustment - 75 - 5 - 50, 200, 24), "Free credits", customButton);
            }
            // An invisible button covering this area opens the garage; while car bundles download,
            // the progress text is drawn over the same area.
            if (GUI.Button(new Rect(316, 132, 287, 148), string.Empty, customButton))
            {
                playClickSound();
                SwitchMenu("garage");
            }
            if (AssetBundleLoader.currentlyLoading)
            {
                // ${PERCENT} in the localized text is replaced with the loader's progress value as
                // it stands.
                string msg = Language.Get("PRELOADER_LOADINGTEXT").Replace("${PERCENT}", AssetBundleLoader.downloadProgress + string.Empty);
                SGUI.Label(new Rect(316, 132, 287, 148), msg, customButton);
            }
			// ${X} becomes the number of unlocked cars and ${TOTAL} the total count the garage
			// reports.
			string unlockedcars = Language.Get("GARAGE_UNLOCKED").Replace("${X}", garage.unlockedCarsAmount + string.Empty);
			unlockedcars = unlockedcars.Replace("${TOTAL}", garage.GetTotalCars() + string.Empty);
			SGUI.Label(new Rect(widthAdjustment - 148, heightAdjustment - 52, 210, 22), unlockedcars, skin.label);

            if (SGUI.Button(new Rect(65, heightAdjustment - 282, 200, 30), Language.Get("MAINMENU_PLAYNOW_BUTTON"), customButton))
            {
                playClickSound();
                SwitchMenu("selectlevel");
            }
            
            if (SGUI.Button(new Rect(34, 276, 200, 30), Language.Get("MAINMENU_OPTIONS_BUTTON"), customButton))
            {
                playClickSound();
                // Set directly instead of through SwitchMenu, which makes no difference here
                // because the main menu has no cleanup step.
                currentMenu = "options";
            }
            
            if (SGUI.Button(new Rect(25, 332, 200, 30), "More Games", customButton))
            {
                FlurryAndroid.endTimedEvent("MoreGamesClicked");
                playClickSound();
                if (Application.platform == RuntimePlatform.Android)
                {
   
                    if (buildSettings.IsAmazon())
                    {
                        FriendlyOpenURL("http://www.amazon.com/gp/mas/dl/android?p=nl.minevel.crashdrive&showAll=1");
                    } 
                    else
                    {
                        FriendlyOpenURL("https://play.google.com/store/search?q=pub:EVTENIX.com");
                    }
                } else 
                {
                    // On non-Android platforms the more-games view comes from DaltavikAPI's ads
                    // instance.
                    DaltavikAPI.SP.instance.AdsShowMoreGames();
                }
            }
            
            if (SGUI.Button(new Rect(13, 385, 200, 30), "Quit", customButton))
            {
                playClickSound();
                Application.Quit();
            }
            // ${X} and ${Y} show completed and total challenges, ${S} the best score of the
            // current level.
            SGUI.Label(new Rect(60, 170, 200, 44), "\\cFFFFFFFF" + Language.Get("MAINMENU_HIGHSCORE").Replace("${X}", completedChallenges + string.Empty).Replace("${Y}", totalChallenges + string.Empty) + "\n" + Language.Get("MAINMENU_HIGHSCORE2").Replace("${S}", bestScore + string.Empty), customButton);
        }

        // Restores the matrix saved at the start so other GUI code in the same frame is not
        // scaled.
        GUI.matrix = tempMat;
    }



    /// <summary>
    /// Body of the window shown when a car costs more credits than the player has; the text is
    /// fixed English, not localized.
    /// </summary>
    void NotEnoughCreditsWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 35, 440, 400), "You need more credits to buy this car.\nYou can buy credits or earn credits by\nwinning in-game events.", skin.label);
    }

    void NeedLoginWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 40, 480, 260), Language.Get("MAINMENU_NEEDLOGIN_TEXT"), skin.label);
    }
    void WelcomeBackWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 40, 480, 260), Language.Get("MAINMENU_WELCOMEBACK_TEXT"), skin.label);
    }
    void WelcomeWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 40, 480, 260), Language.Get("MAINMENU_WELCOME_TEXT"), skin.label);
    }

    /// <summary>
    /// Shows the localized credits text and the gameVersion field beside the localized version
    /// label.
    /// </summary>
    void CreditsWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 40, 410, 160), Language.Get("MAINMENU_CREDITS_TEXT"), skin.label);
        SGUI.Label(new Rect(10, 210, 200, 20), gameVersion + " - " + Language.Get("GAME_VERSION"), skin.label);
    }

    void CrashdriveCreditsWindow(int windowID)
    {
        SGUI.Label(new Rect(10, 40, 480, 160), Language.Get("MAINMENU_CDCREDITS_TEXT"), skin.label);
        SGUI.Label(new Rect(10, 150, 480, 60), Language.Get("MAINMENU_CDCREDITS_BUYCDCREDITS"), skin.label);
        GUI.DrawTexture(new Rect(20, 195, 32, 32), crashdriveCredit);
    }

    void OptionsWindow(int windowID)
    {
        // sound volume
        SGUI.Label(new Rect(127, 64, 410, 30), Language.Get("MAINMENU_OPTIONS_SOUNDVOL"), skin.label);
        // The two toggles act as a pair that can only set volume to 1 or 0; a saved 0.5 reads as
        // On and is snapped to 1 on the first pass. Clicking Off while on makes the second toggle
        // return true, setting volume to 0.
        AudioListener.volume = GUI.Toggle(new Rect(130, 99, 100, 60), AudioListener.volume > 0, string.Empty) ? 1 : 0;
        SGUI.Label(new Rect(160, 94, 33, 60), "On", skin.label);

        AudioListener.volume = GUI.Toggle(new Rect(250, 99, 100, 60), AudioListener.volume <= 0, string.Empty) ? 0 : 1;
        SGUI.Label(new Rect(275, 94, 45, 60), "Off", skin.label);

        // range 0-1 still
        if (GUI.changed)
        {
            PlayerPrefs.SetFloat("volume", AudioListener.volume);
        }

        // controls tilt or slide?

        SGUI.Label(new Rect(127, 135, 410, 30), "Steering controls:", skin.label);

        tiltInput = GUI.Toggle(new Rect(130, 170, 100, 60), tiltInput, string.Empty);
        SGUI.Label(new Rect(160, 165, 33, 60), "Tilt", skin.label);

        // Same pairing as the volume toggles, with the Slide toggle showing the inverse of
        // tiltInput.
        tiltInput = !GUI.Toggle(new Rect(250, 170, 100, 60), !tiltInput, string.Empty);
        SGUI.Label(new Rect(275, 165, 45, 60), "Slide", skin.label);
        if (GUI.changed)
        {
            // Stored inverted: 1 means slide, matching the default read in Awake.
            PlayerPrefs.SetInt("useSlide", (!tiltInput) ? 1 : 0);
        }
    }

    /// <summary>
    /// Loads the level once it can be loaded, otherwise shows stream progress, where
    /// GetStreamProgressForLevel of 0.437 shows as 43.
    /// </summary>
    void PlayNowWindow(int windowID)
    {
        if (CanLoadLevel(levelToLoad))
        {
            SGUI.Label(new Rect(10, 40, 410, 160), Language.Get("MAINMENU_LOADING_STARTINGGAME"), skin.label);
            if (!isLoadingLevel)
            {
                levelLoadTime = Time.realtimeSinceStartup;

                Application.LoadLevel(levelToLoad);
                isLoadingLevel = true;
            }
        }
        else
        {
            string loadingText = Language.Get("MAINMENU_LOADING_STARTINGGAME").Replace("${PERCENT}", Mathf.Floor(Application.GetStreamProgressForLevel(levelToLoad) * 100) + string.Empty);

            SGUI.Label(new Rect(40, 40, 410, 160), loadingText, skin.label);
        }
    }

    /// <summary>
    /// Returns completedImage when done, null when playable (the first of each row, 1, 4 or 7, or
    /// when the previous one is done), else lockImage; for 5 with 4 unfinished it is locked. For 1,
    /// 4 and 7 the check on chal - 1 is skipped, so 0 is never read.
    /// </summary>
    Texture2D GetChallengeStatusImage(int level, int chal)
    {
        if (CompletedChallenge(level, chal))
            return completedImage;
        if (chal % 3 == 1 || CompletedChallenge(level, chal - 1))
            return null;
        return lockImage;

    }

    /// <summary>
    /// Stores the chosen challenge number and its parameter in PlayerPrefs before switching to
    /// "playnow", so both are saved before the level load starts.
    /// </summary>
    void StartChallenge(int nr, int par)
    {
        string targetChallenge = "StartGame_Coins";
        // Numbers 1 to 3 are logged as coin starts, 4 to 6 as checkpoint starts and 7 to 9 as
        // score starts.
        if (nr > 3 && nr <= 6)
        {
            targetChallenge = "StartGame_Checkpoints";
        }
        else if (nr > 6)
        {
            targetChallenge = "StartGame_Score";
        }
        // The event name is built by prefixing "StartGame_" to the name chosen above.
        FlurryAndroid.logEvent("StartGame_" + targetChallenge, false);
        PlayerPrefs.SetInt("challengeParameter", par);
        PlayerPrefs.SetInt("currentChallenge", nr);
        SwitchMenu("playnow");
    }

    /// <summary>
    /// Draws one challenge button with its status icon and, for the last of each row, a trophy;
    /// sizeFix pads the label of short numbers with spaces.
    /// </summary>
    void ChallengeGUI(int chalNr, int chalPar, int xPos, int yPos, string sizeFix)
    {
        // On Green the checkpoint challenges 4 to 6 get one more minute, so their shown and passed
        // parameters become 5, 4 and 3 instead of 4, 3 and 2.
        if (levelToLoad == (int)LevelType.Green)
        {
            if ((chalNr >= 4) && (chalNr <= 6))
            {
                chalPar += 1;
            }
        }

        // Reads levelToLoad, which ChangeLevel updates only after its 0.2 second wait, so right
        // after picking a level this window can briefly show the previous level's state.
        Texture2D img = GetChallengeStatusImage(levelToLoad, chalNr);


        if (SGUI.Button(new Rect(xPos, yPos, 40, 30), sizeFix + chalPar + sizeFix, skin.button))
        {
            // A locked challenge still draws its button but ignores clicks; RUNEVENTS is set
            // before StartChallenge so the flag is in place when loading starts.
            if (img != lockImage)
            {
                playClickSound();
                GameSetup.RUNEVENTS = true;
                StartChallenge(chalNr, chalPar);
            }
        }

        GUI.Label(new Rect(xPos + 20, yPos, lockImage.width * 0.5f, lockImage.height * 0.5f), img, customButton);

        // Challenges 3, 6 and 9 close their rows, and the trophy reflects whether that last
        // challenge is done.
        if ((chalNr % 3) == 0)
        {
            if (CompletedChallenge(levelToLoad, chalNr))
            {
                GUI.Label(new Rect(385, yPos, trophyImage.width, trophyImage.height), trophyImage, customButton);
            }
            else
            {
                GUI.Label(new Rect(385, yPos, trophyLockedImage.width, trophyLockedImage.height), trophyLockedImage, customButton);
            }
        }
    }

    void SelectSPMPWindow(int windowID)
    {
        SGUI.Label(new Rect(15, 95, 450, 40), "Do you want to play alone or together with others?", skin.label);
        if (SGUI.Button(new Rect(35, 134, 180, 120), Language.Get("MAINMENU_CHALLENGES_SINGLEPLAYER"), skin.button))
        {
            playClickSound();
            SwitchMenu("selectchallenge");
        }
        if (SGUI.Button(new Rect(275, 134, 180, 120), Language.Get("MAINMENU_CHALLENGES_MULTIPLAYER"), skin.button))
        {
            playClickSound();
            SwitchMenu("selectmultiplayer");
        }
    }

    /// <summary>
    /// Each level image starts the fade coroutine and opens the challenge list at once; if a switch
    /// is already running, the click still changes screen but the level stays the same.
    /// </summary>
    void SelectLevelWindow(int windowID)
    {
            SGUI.Label(new Rect(96, 56, 100, 100), "Green   ", skin.label);
        if (GUI.Button(new Rect(48, 86, 250, 120), greenBGImage, nullstyle))
        {
            playClickSound();
            StartCoroutine(ChangeLevel((int)LevelType.Green));
            SwitchMenu("selectchallenge");
        }
        SGUI.Label(new Rect(307, 56, 100, 100), "Desert  ", skin.label);
        if (GUI.Button(new Rect(266, 86, 250, 120), desertBGImage, nullstyle))
        {
            playClickSound();
            StartCoroutine(ChangeLevel((int)LevelType.Desert));
            SwitchMenu("selectchallenge");
        }
    }

    void SelectChallengeWindow(int windowID)
    {
        SGUI.Label(new Rect(15, 45, 220, 40), Language.Get("MAINMENU_CHALLENGES_ORSELECT"), skin.label);

        // Shows the totals counted in Awake, not live values.
        SGUI.Label(new Rect(250, 50, 220, 30), Language.Get("MAINMENU_HIGHSCORE").Replace("${X}", completedChallenges + string.Empty).Replace("${Y}", totalChallenges + string.Empty), skin.label);

        int yOffset = 75;
        SGUI.Label(new Rect(15, yOffset + 10, 135, 30), Language.Get("MAINMENU_CHALLENGES_COINS"), skin.label);
        // Rows pass their parameters: coins 15, 25, 35, checkpoint minutes 4, 3, 2 and score 1000,
        // 2000, 3000; only the score row uses no padding.
        ChallengeGUI(1, 15, 175, yOffset, " ");
        ChallengeGUI(2, 25, 250, yOffset, " ");
        ChallengeGUI(3, 35, 325, yOffset, " ");

        yOffset += 40;
        SGUI.Label(new Rect(15, yOffset + 15, 135, 30), Language.Get("MAINMENU_CHALLENGES_CP"), skin.label);
        SGUI.Label(new Rect(15, yOffset + 10 + 25, 125, 22), Language.Get("MAINMENU_MINUTES"), skin.label);
        ChallengeGUI(4, 4, 175, yOffset + 5, " ");
        ChallengeGUI(5, 3, 250, yOffset + 5, " ");
        ChallengeGUI(6, 2, 325, yOffset + 5, " ");

        yOffset += 40;
        SGUI.Label(new Rect(15, yOffset + 20, 135, 25), Language.Get("MAINMENU_CHALLENGES_SCORE"), skin.label);
        ChallengeGUI(7, 1000, 175, yOffset + 10, string.Empty);
        ChallengeGUI(8, 2000, 250, yOffset + 10, string.Empty);
        ChallengeGUI(9, 3000, 325, yOffset + 10, string.Empty);

        SGUI.Label(new Rect(15, 219, 140, 25), Language.Get("MAINMENU_CHALLENGES_FREEROAM") + ":", skin.label);
        // Free roam and random events differ only in GameSetup.RUNEVENTS; neither writes a
        // challenge number, so currentChallenge keeps the 0 Awake stored.
        if (SGUI.Button(new Rect(175, 209, 110, 40), " Free roam", skin.button))
        {
            FlurryAndroid.logEvent("StartGame_Freeroam", false);
            GameSetup.RUNEVENTS = false;
            SwitchMenu("playnow");
        }
        if (SGUI.Button(new Rect(315, 209, 110, 40), "Random Events", skin.button))
        {
            FlurryAndroid.logEvent("StartGame_RandomEvents", false);
            GameSetup.RUNEVENTS = true;
            SwitchMenu("playnow");
        }

    }

    void SelectMultiplayerWindow(int windowID)
    {
        
        SGUI.Label(new Rect(110, 215, 275, 40), "You will be automatically connected.", skin.label);

        SGUI.Label(new Rect(15, 55, 450, 40), "Select the multiplayer game mode", skin.label);        
        SGUI.Label(new Rect(45, 165, 170, 20), "Cruise around in free roam", skin.label);
        SGUI.Label(new Rect(285, 165, 170, 20), "Events earn you credits", skin.label);
        if (SGUI.Button(new Rect(35, 119, 180, 80), "FREE ROAM", skin.button))
        {
            // ISMULTIPLAYER stays set for the loaded level; the next menu Awake clears it again.
            GameSetup.ISMULTIPLAYER = true;
            GameSetup.RUNEVENTS = false;
            SwitchMenu("playnow");
        }
        if (SGUI.Button(new Rect(275, 119, 180, 80), "RANDOM EVENTS", skin.button))
        {
            GameSetup.ISMULTIPLAYER = true;
            GameSetup.RUNEVENTS = true;
            SwitchMenu("playnow");
        }
    }
}
