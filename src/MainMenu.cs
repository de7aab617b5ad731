/*
 * Drives the start screen. Start fills in any missing saved settings in PlayerPrefs and shows only
 * the main panel. Update animates the skybox and a spinner image, and every frame copies each
 * level's saved state onto the level buttons. The public methods are UI handlers that switch which
 * panels are active; most of them also play the click clip and call AdsManager.Instance.
 * PlayerPrefs is the shared state: "Sound" is also read by the gameplay sound toggle, "Level_N"
 * holds 1 while level N is locked and 2 once it is unlocked, and Levels writes "CurrentMission"
 * before it loads a gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;


	public class MainMenu : MonoBehaviour {

	    public GameObject MainMenuPanel;
	    public GameObject LevelsPanel;
	    public GameObject LevelsPanel_1;
	    public GameObject LevelsPanel_2;
	    public GameObject ExitPanel;
	    public GameObject LoadingPanel;

	    public GameObject SoundButton;
	    public GameObject RotImage;

	    public Sprite SoundOnSprite;
	    public Sprite SoundOffSprite;

	    public AudioClip impact;
	    public GameObject removeadsss;

	    /// <summary>
	    /// Taken from this object in Start, and every handler that plays the click uses it, so the
	    /// object must carry an AudioSource.
	    /// </summary>
	    private AudioSource audioSource;
	    /// <summary>
	    /// Highest level number. Start and Update cover levels 2 through levelsCount, so with 10
	    /// the keys Level_2 to Level_10 are used and level 1 has no key.
	    /// </summary>
	    public int levelsCount;
	    private AsyncOperation async;

	    /// <summary>
	    /// Spinner angle in degrees, raised by 5 each frame in Update. The image is set to the
	    /// negative of this value, so it turns clockwise.
	    /// </summary>
	    private int rotAngle = 9;


	    // Use this for initialization
	    private void Start()
	    {
	        AdsManager.Instance.HideBanner();
	        AdsManager.Instance.ShowBannerAtTop();
	        // timeScale is global and survives scene loads, so setting it to 1 makes the menu run
	        // at normal speed whatever an earlier scene left it at.
	        Time.timeScale = 1;

	        audioSource = GetComponent<AudioSource>();
	        // Find returns null when no object is named Main Camera, and this line would then
	        // throw before the panels below are set up.
	        GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView = 60f;

	        MainMenuPanel.SetActive(true);
	        LevelsPanel.SetActive(false);
	        LevelsPanel_1.SetActive(false);
	        LevelsPanel_2.SetActive(false);
	        ExitPanel.SetActive(false);
	        LoadingPanel.SetActive(false);

	        // Each default is written only when its key is missing, so a returning player keeps
	        // their saved values. Sound defaults to on (1).
	        if (!PlayerPrefs.HasKey("Sound"))
	        {
	            PlayerPrefs.SetInt("Sound", 1);
	        }
	        if (!PlayerPrefs.HasKey("Removeads"))
	        {
	            PlayerPrefs.SetInt("Removeads", 0);
	        }
	        if (!PlayerPrefs.HasKey("CurrentMission"))
	        {
	            PlayerPrefs.SetInt("CurrentMission", 1);
	        }
	        if (!PlayerPrefs.HasKey("Socres"))
	        {
	            PlayerPrefs.SetInt("Socres", 0);
	        }
	        if (!PlayerPrefs.HasKey("RevVideoUnlockNext"))
	        {
	            PlayerPrefs.SetInt("RevVideoUnlockNext", 1);
	        }
	        if (!PlayerPrefs.HasKey("TimeOverRewVideo"))
	        {
	            PlayerPrefs.SetInt("TimeOverRewVideo", 1);
	        }
	        // Every level from 2 upward starts at 1, the locked value. Level 1 gets no key, and
	        // Update never touches its button.
	        for (int i = 2; i <= levelsCount; i++)
	        {
	            if (!PlayerPrefs.HasKey("Level_" + i))
	            {
	                PlayerPrefs.SetInt("Level_" + i, 1);
	            }
	        }

	        // Applies the saved sound state before any handler runs. A value of 0 pauses all audio
	        // through AudioListener and shows the off sprite; any other value unpauses audio.
	        if (PlayerPrefs.GetInt("Sound") == 0)
	        {
	            SoundButton.GetComponent<Image>().sprite = SoundOffSprite;
	            AudioListener.pause = true;
	        }
	        else
	        {
	            SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
	            AudioListener.pause = false;
	        }

	    }

	    private void Update()
	    {
	        // The rotation grows with elapsed time at 0.1 per second, so after 100 s the value is
	        // 10.
	        RenderSettings.skybox.SetFloat("_Rotation", Time.time * 0.1f);//move skycube
	        // The spin advances per frame rather than per second. At 60 frames per second it turns
	        // 300 degrees a second, and it starts from -9 degrees on the first frame.
	        RotImage.transform.eulerAngles = new Vector3(0, 0, -rotAngle);
	        rotAngle = rotAngle + 5;

	        // Checked every frame, so the remove-ads object disappears on the frame after
	        // "Removeads" becomes 1.
	        if (PlayerPrefs.GetInt("Removeads") == 1)
	        {
	            removeadsss.SetActive(false);
	        }
	        // Level i maps to child index i of LevelsPanel_1, so level 2 uses the third child.
	        // That child's first child is shown while the level is locked (1) and hidden once it
	        // is unlocked (2); any other value leaves it as it was. The panel needs at least
	        // levelsCount + 1 children.
	        for (int i = 2; i <= levelsCount; i++)
	        {
	            if (PlayerPrefs.GetInt("Level_" + i) == 1)
	            {
	                LevelsPanel_1.gameObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
	            }
	            if (PlayerPrefs.GetInt("Level_" + i) == 2)
	            {
	                LevelsPanel_1.gameObject.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
	            }
	        }







	        // Escape acts as a back key. From the exit panel it returns to the main menu, from the
	        // level list it calls Back, and from anywhere else it calls Exit. Pressing it twice on
	        // the main menu therefore opens the exit prompt and then closes it.
	        if (Input.GetKeyDown(KeyCode.Escape))
	        {
	            if (ExitPanel.activeSelf == true)
	            {
	                MainMenuPanel.SetActive(true);
	                LevelsPanel.SetActive(false);
	                LevelsPanel_1.SetActive(false);
	                LevelsPanel_2.SetActive(false);
	                ExitPanel.SetActive(false);
	                AdsManager.Instance.nativeAdLargeDestroy();
	            }

	            else if (LevelsPanel.activeSelf == true)
	            {
	                Back();


	            }

	            else
	            {
	                Exit();

	            }
	        }



	    }

	    /// <summary>
	    /// Opens the level list with all three level panels active and requests an interstitial
	    /// every time.
	    /// </summary>
	    public void Play()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        MainMenuPanel.SetActive(false);
	        LevelsPanel.SetActive(true);
	        LevelsPanel_1.SetActive(true);
	        LevelsPanel_2.SetActive(true);
	        ExitPanel.SetActive(false);
	        AdsManager.Instance.ShowInterstitial();

	    }

	    /// <summary>
	    /// Returns from the level list to the main menu. Unlike the Escape branch for the exit
	    /// panel, it also calls newbackpress.
	    /// </summary>
	    public void Back()
	    {
	        MainMenuPanel.SetActive(true);
	        LevelsPanel.SetActive(false);
	        LevelsPanel_1.SetActive(false);
	        LevelsPanel_2.SetActive(false);
	        ExitPanel.SetActive(false);
	        AdsManager.Instance.nativeAdLargeDestroy();
	        AdsManager.Instance.newbackpress();
	    }


	    /// <summary>
	    /// Shows the exit prompt. Yes quits the application, and No returns to the main menu.
	    /// </summary>
	    public void Exit()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        MainMenuPanel.SetActive(false);
	        LevelsPanel.SetActive(false);
	        LevelsPanel_1.SetActive(false);
	        LevelsPanel_2.SetActive(false);
	        ExitPanel.SetActive(true);
	        AdsManager.Instance.nativeAdLarge();
	        AdsManager.Instance.newlevelquit();

	    }



	    public void Yes()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);

	        // Application.Quit does nothing in the editor, so this only closes a built player.
	        Application.Quit();
	    }

	    /// <summary>
	    /// Hides only LevelsPanel_2, leaving the rest of the level list open.
	    /// </summary>
	    public void Cross()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        LevelsPanel_2.SetActive(false);
	        AdsManager.Instance.nativeAdLarge();
	    }


	    public void No()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        MainMenuPanel.SetActive(true);
	        LevelsPanel.SetActive(false);
	        LevelsPanel_1.SetActive(false);
	        LevelsPanel_2.SetActive(false);
	        ExitPanel.SetActive(false);
	        AdsManager.Instance.nativeAdLargeDestroy();

	    }

	    /// <summary>
	    /// Toggles the shared "Sound" key between 1 and 0; any value other than 1 counts as off and
	    /// is switched on. SoundOnOFF_GP repeats this logic for gameplay scenes, so both must keep
	    /// the same key and values.
	    /// </summary>
	    public void Sound()
	    {

	        if (PlayerPrefs.GetInt("Sound") == 1)
	        {
	            SoundButton.GetComponent<Image>().sprite = SoundOffSprite;
	            AudioListener.pause = true;
	            PlayerPrefs.SetInt("Sound", 0);
	        }
	        else
	        {
	            SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
	            AudioListener.pause = false;
	            PlayerPrefs.SetInt("Sound", 1);
	        }

	        audioSource.PlayOneShot(impact, 0.7F);
	    }

	    /// <summary>
	    /// Requests a rewarded video. When "RevVideoUnlockNext" then reads 2, one locked level is
	    /// switched to unlocked, and the level buttons show the change on the next Update.
	    /// </summary>
	    public void RewardedVideoUnlockNextLevel()
	    {
	        PlayerPrefs.SetInt("RevVideoUnlockNext", 1);

	        AdsManager.Instance.Rewardedvideo();

	        int unlocked = 0;

	        if (PlayerPrefs.GetInt("RevVideoUnlockNext") == 2)
	        {
	            // Only the lowest-numbered locked level from 2 to 10 is unlocked, because unlocked
	            // blocks later checks. For example, with Level_2 and Level_3 at 2 and Level_4 at 1,
	            // only Level_4 changes. Levels above 10 are never reached.
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_2") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_2", 2);
	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_3") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_3", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_4") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_4", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_5") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_5", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_6") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_6", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_7") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_7", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_8") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_8", 2);
	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_9") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_9", 2);

	            }
	            if (unlocked == 0 && PlayerPrefs.GetInt("Level_10") == 1)
	            {
	                unlocked++;
	                PlayerPrefs.SetInt("Level_10", 2);

	            }
	        }
	        // Whichever branch ran, the method ends by closing LevelsPanel_2.
	        LevelsPanel_2.SetActive(false);

	    }

	    /// <summary>
	    /// Loads the scene named "GamePlay" plus the number, so Levels(3) loads GamePlay3, which
	    /// must be in the build's scene list. The chosen number is saved to "CurrentMission" first,
	    /// and the loading panel stays up until the new scene replaces this one.
	    /// </summary>
	    public void Levels(int level)
	    {
	        AdsManager.Instance.nativeAdLargeDestroy();
	        AdsManager.Instance.HideBanner();
	        audioSource.PlayOneShot(impact, 0.7F);
	        LoadingPanel.SetActive(true);
	        LevelsPanel.SetActive(false);
	        LevelsPanel_1.SetActive(false);
	        LevelsPanel_2.SetActive(false);
	        PlayerPrefs.SetInt("CurrentMission", level);
	        Application.LoadLevelAsync("GamePlay" + level);

	    }

	    public void Share()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        string subject = "Railroad Crossing Fun Mania Train Simulator 3D : ";
	        string bodyText = "https://play.google.com/store/apps/details?id=com.example.railroad.crossing.trainfun";
	        
	        // Builds an Android ACTION_SEND intent that carries the subject and link as plain
	        // text, then starts it from Unity's current activity. It relies on the Android Java
	        // bridge, so it only works in an Android build.
	        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
	        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
	        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
	        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
	        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
	        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), bodyText);
	        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
	        currentActivity.Call("startActivity", intentObject);
	    }

	    /// <summary>
	    /// This method and RateUs both pass a fixed web address to Application.OpenURL after
	    /// playing the click sound.
	    /// </summary>
	    public void More()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	    }

	    public void RateUs()
	    {
	        audioSource.PlayOneShot(impact, 0.7F);
	        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.railroad.crossing.trainfun");
	    }

	}
