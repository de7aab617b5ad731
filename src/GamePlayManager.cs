/*
 * Runs one level of a railway-crossing game: a countdown clock, four clickable barriers and two
 * trains whose speed depends on the barrier state. Time.timeScale doubles as the play state:
 * exactly 1 means running and 0.99 means frozen behind a panel, and most gameplay code checks for
 * 1 before acting. Start loads mission data from PlayerPrefs and freezes the game until
 * MissionStart runs. Update then moves the trains, handles barrier clicks and picks each train's
 * speed mode, and FixedUpdate eases the speeds toward that mode. A HideTime/ShowTime loop ticks
 * the clock once a second, and MissionCompleted, MissionFailed or the time-out path end the level
 * through panels, AdsManager calls and scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayManager : MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake, so the last GamePlayManager to wake is the one other scripts reach through
	/// Instance.
	/// </summary>
	private static GamePlayManager instance = null;
	public static GamePlayManager Instance 
	{
		get{return instance;}
	}

	/// <summary>
	/// Green/Red pairs are signal lights switched every frame from the barrier flags: 1 with A, 2
	/// with B, 4 with C and 3 with D.
	/// </summary>
	public GameObject Green1;
	public GameObject Green2;
	public GameObject Green3;
	public GameObject Green4;
	public GameObject Red1;
	public GameObject Red2;
	public GameObject Red3;
	public GameObject Red4;

	/// <summary>
	/// Barrier flags toggled by clicks. True shows the green light and tilts the barrier's parent
	/// to x -90; false shows red and sets x to 0.
	/// </summary>
	private bool BARIER_A_CLOSED =true;
	private bool BARIER_B_CLOSED =true;

	private bool BARIER_C_CLOSED =true;
	private bool BARIER_D_CLOSED =true;

	private GameObject GameObject_BARRIER_A;
	private GameObject GameObject_BARRIER_B;
	
	private GameObject GameObject_BARRIER_C;
	private GameObject GameObject_BARRIER_D;

	private  GameObject Train1;
	private  GameObject Train2;
	private  Vector3 TrainV3_1;
	private  Vector3 TrainV3_2;
	
	public GameObject Panel_Gameplay;
	public GameObject Panel_Paused;
	public GameObject Panel_Complete;
	public GameObject Panel_Failed;
	public GameObject Panel_RewVideo;
	public GameObject Panel_Help;
	public GameObject ENV;
	public Material GreenA;
	public Material RedA;
	public AudioClip BellSound; 
	public AudioClip ButtonSound;
	public AudioClip TrainNoise;
	private AudioSource audioSource;
	public GameObject TextFailed;

	/// <summary>
	/// Speed mode per train, "fast" or "slow". Update picks it from barrier C for train2 and
	/// barrier D for train1, and FixedUpdate applies it.
	/// </summary>
	string TrainsSpeedString1="fast";
	string TrainsSpeedString2="fast";
	private int mission;
	private GameObject PauseButton;
	private GameObject SButton;
	private  GameObject slider;
	private  float TrainsSpeed1;
	private float TrainsSpeed2;
	/// <summary>
	/// Seconds left on the countdown. It is set from mission data and lowered by one on each
	/// HideTime tick while the game runs.
	/// </summary>
	float time;
	public Text CountDownTimer;
	public Text TaskTimer;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Static so other scripts can count vehicles; Start zeroes it because a static value outlives
	/// a scene reload.
	/// </summary>
	static  public int passedVehicles=0;
	
	// Use this for initialization
	void Start ()
	{	
		// Re-arms the reward-video offer on each scene load; HideTime checks it at 00:02 and
		// RewardedYes reads it again.
		PlayerPrefs.SetInt ("TimeOverRewVideo",1);
		if(Application.loadedLevel != 1)
		{
			AdsManager.Instance.HideBanner();
		}

		// Random.Range with int bounds excludes the upper one, so rnd is 1 to 5 and the loaded
		// material is one of t1 to t5.
		int rnd = Random.Range(1,6);
		Material my_material = Resources.Load("t"+rnd, typeof(Material)) as Material;
		GameObject.Find ("Quad (1)").GetComponent<MeshRenderer>().material = my_material;
		
		GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView = 60f;
		Panel_Help.SetActive (true);
		TrainsSpeedString1="fast";
		TrainsSpeedString2="fast";
		mission =PlayerPrefs.GetInt("CurrentMission",1);
		// Must run before HelpForMissions, which needs the mission field to pick its text.
		SetMissionsData();
		HelpForMissions();
		passedVehicles=0;
		PauseButton = GameObject.Find ("PAUSE");
		 SButton= GameObject.Find ("S");
		slider= GameObject.Find ("Slider");
		if(slider)
		{
			// Caps the field-of-view slider; FixedUpdate copies its value into the camera while
			// the game runs.
			slider.GetComponent<Slider>().maxValue=65f;
		}
		audioSource=GetComponent<AudioSource>();

	    ENV.SetActive (true);
		Panel_Gameplay.SetActive (false);
		Panel_Paused.SetActive (false);
		Panel_Complete.SetActive (false);
		Panel_Failed.SetActive (false);
		Panel_RewVideo.SetActive (false);
		Panel_Help.SetActive (true);

		Train1 = GameObject.Find ("train1");
		Train2 = GameObject.Find ("train2");
		TrainV3_1 = Train1.transform.position;
		TrainV3_2 = Train2.transform.position;
		TrainsSpeed1 = 10f;
		TrainsSpeed2 = 10f;

		BARIER_A_CLOSED = true;
		BARIER_B_CLOSED = true;
		
		BARIER_C_CLOSED = true;
		BARIER_D_CLOSED = true;

		GameObject_BARRIER_A = GameObject.Find ("BARIERA");
		GameObject_BARRIER_B = GameObject.Find ("BARIERB");

		GameObject_BARRIER_C = GameObject.Find ("BARIERC");
		GameObject_BARRIER_D = GameObject.Find ("BARIERD");

		// A missing Sound key reads as 0, so audio starts muted unless Sound holds a nonzero
		// value.
		if(PlayerPrefs.GetInt("Sound")==0)
		{
			AudioListener.pause=true;
		}
		else
		{
			AudioListener.pause=false;
		}

		// 0.99 rather than 0 keeps Invoke timers running but fails every check for exactly 1, so
		// trains, clicks and the countdown wait until MissionStart sets 1.
		Time.timeScale=0.99f;
		Invoke ("HideTime",1f);

	}

	/// <summary>
	/// One clock tick. Together with ShowTime it forms a loop of two 0.5-second Invokes, so time
	/// drops by one per second, but only while timeScale is 1.
	/// </summary>
	void HideTime()
	{
		if(Time.timeScale==1f)
		{
			// Checked before the decrement, so the red styling starts on the tick that moves the
			// display from 00:10 to 00:09.
			if(CountDownTimer.text=="00:10")
			{
				if(GameObject.Find ("timer"))
				{
					GameObject.Find ("timer").GetComponent<Animator>().enabled=true;
				}
				CountDownTimer.color=Color.red;
				if(GameObject.Find ("TimerBgFlare"))
				{
			    	GameObject.Find ("TimerBgFlare").transform.GetComponent<Image>().color=new Color(1,0,0,0.3f);
				}
				if(GameObject.Find ("TimerBgFlare1"))
				{
			    	GameObject.Find ("TimerBgFlare1").transform.GetComponent<Image>().color=new Color(1,0,0,0.3f);
				}
			}
			
			time = time - 1;
			
			string minutes = Mathf.Floor(time / 60).ToString("00");
			// For whole seconds this gives e.g. time 75 -> "01:15".
			string seconds = (time % 60).ToString("00");
			CountDownTimer.text = "" + minutes + ":" + seconds;   
			
			// At two seconds left the reward video is offered if still armed. RewVideoPanelShow
			// sets timeScale to 0.99, which halts the countdown.
			if(CountDownTimer.text=="00:02")
			{
				if(PlayerPrefs.GetInt ("TimeOverRewVideo")==1)
				{
					RewVideoPanelShow();
				}
				
			}
			
			// MissionFailed runs first because it only acts while timeScale is still 1; the freeze
			// and mute follow it.
			if(CountDownTimer.text=="00:00")
			{
				MissionFailed();
				TextFailed.GetComponent<Text>().text="Time Over";
				Time.timeScale=0.99f;
				AudioListener.pause=true;
			}
		}

		// Rescheduled on every tick, so the loop never stops on its own.
		Invoke ("ShowTime",0.5f);
	}
	/// <summary>
	/// Re-activates the countdown text and hands control back to HideTime after half a second.
	/// </summary>
	void ShowTime()
	{
		CountDownTimer.transform.gameObject.SetActive(true);
		Invoke ("HideTime",0.5f);
	}

	/// <summary>
	/// Runs only while playing. Each physics step multiplies each speed toward its mode's target.
	/// </summary>
	void FixedUpdate()
	{
		if(Time.timeScale==1f)
		{
		if(slider)
		{
			GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView =slider.GetComponent<Slider>().value;
		}
		if(TrainsSpeedString1=="fast")
		{
			if(TrainsSpeed1>10)
			{
				TrainsSpeed1=10;
			}
			else if(TrainsSpeed1<10)
			{
				// From the 0.01 floor, at 1.03 per step the speed passes 10 after about 234 steps
				// (0.01 × 1.03^234 ≈ 10.1), and the next step clamps it to 10.
				TrainsSpeed1=TrainsSpeed1*1.03f;
			}

	    }
		else if(TrainsSpeedString1=="slow")
		{
			// Slow mode never reaches zero. Below 0.01 the speed is reset to 0.01 and hovers
			// there, so fast mode's multiplication can still grow it. From 10, about 490 steps at
			// 0.986 bring it to 0.01.
			if(TrainsSpeed1<0.01f)
			{
				TrainsSpeed1=0.01f;
			}
			else if(TrainsSpeed1<=10)
			{
				TrainsSpeed1=TrainsSpeed1*0.986f;
			}
			
		}

		// Same rules as train1, applied to train2.
		if(TrainsSpeedString2=="fast")
		{
			if(TrainsSpeed2>10)
			{
				TrainsSpeed2=10;
			}
			else if(TrainsSpeed2<10)
			{
				TrainsSpeed2=TrainsSpeed2*1.03f;
			}
			
	    }
		else if(TrainsSpeedString2=="slow")
		{
			if(TrainsSpeed2<0.01f)
			{
				TrainsSpeed2=0.01f;
			}
			else if(TrainsSpeed2<=10)
			{
				TrainsSpeed2=TrainsSpeed2*0.986f;
			}
			
		}
		}
	}
	
	void Update ()
	{

		// Scene index 1 is a special case. Every frame pins the clock at 31, hides the gameplay
		// and help panels and sets A and B to false, so the countdown cannot reach zero there. The
		// click and barrier blocks below skip this scene.
		if(Application.loadedLevel==1)
		{
			time=31;
			Panel_Gameplay.SetActive (false);
			Panel_Help.SetActive (false);
			BARIER_A_CLOSED=false;
			BARIER_B_CLOSED=false;
		}

			if(Time.timeScale==1f){

				
				if(Train1)
				{
					// Translate moves each train along its own forward axis, scaled by frame time.
					Train1.transform.Translate(0, 0, TrainsSpeed1*Time.deltaTime);
				}
				
				if(Train2)
				{
					Train2.transform.Translate(0, 0, TrainsSpeed2*Time.deltaTime);
				}

				if(Train1)
				{
					Train1.GetComponent<Rigidbody>().mass= 20005f;
				}

				if(Train2)
				{
					Train2.GetComponent<Rigidbody>().mass= 20005f;
				}

				// The train's AudioSource is switched off below speed 5 and back on above it. The
				// noise plays once at each re-enable, not every frame, and at exactly 5 neither
				// branch runs.
				if(TrainsSpeed1<5 && Train1)
				{
					Train1.GetComponent<AudioSource>().enabled=false;
				}

				if(TrainsSpeed1>5 && Train1)
				{
					if(!Train1.GetComponent<AudioSource>().enabled)
					{
						if(Train1)
						{
							Train1.GetComponent<AudioSource>().enabled=true;
							Train1.GetComponent<AudioSource>().PlayOneShot(TrainNoise, 1F);
						}
					}
				}
				
				if(TrainsSpeed2<5 && Train2)
				{
					Train2.GetComponent<AudioSource>().enabled=false;
				}

				if(TrainsSpeed2>5 && Train2)
				{
					if(!Train2.GetComponent<AudioSource>().enabled==true)
					{	
						if(Train2)
						{
							Train2.GetComponent<AudioSource>().enabled=true;
							Train2.GetComponent<AudioSource>().PlayOneShot(TrainNoise, 1F);
						}
						
					}
					
				}
				
				if(Input.GetMouseButtonDown(0))
				{
					if(Application.loadedLevel!=1)
					{
						RaycastHit hit;
						Ray ray1 =Camera.main.ScreenPointToRay(Input.mousePosition);
						// Only hits within 200 units count. A hit has one name, so at most one
						// barrier flag flips per click.
						if(Physics.Raycast(ray1,out hit, 200))
						{
						
							// Each toggle plays the bell and swaps the material on the barrier's
							// first child: GreenA when the flag becomes true, RedA when it becomes
							// false.
							if(hit.transform.name=="BARIERA" && BARIER_A_CLOSED==false)
							{
								BARIER_A_CLOSED=true;
								audioSource.PlayOneShot(BellSound, 1f);
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =GreenA;
							}
							else if(hit.transform.name=="BARIERA" && BARIER_A_CLOSED==true)
							{
								BARIER_A_CLOSED=false;
								audioSource.PlayOneShot(BellSound, 1f);
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =RedA;
							}
							else if(hit.transform.name=="BARIERB" && BARIER_B_CLOSED==false)
							{
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =GreenA;
								BARIER_B_CLOSED=true;
								audioSource.PlayOneShot(BellSound, 1f);
							}
							else if(hit.transform.name=="BARIERB" && BARIER_B_CLOSED==true)
							{
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =RedA;
								BARIER_B_CLOSED=false;
								audioSource.PlayOneShot(BellSound, 1f);
							}
							
							// A separate chain from A/B; the hit name alone decides which branch
							// fires.
							if(hit.transform.name=="BARIERC" && BARIER_C_CLOSED==false)
							{
								BARIER_C_CLOSED=true;
								audioSource.PlayOneShot(BellSound, 1f);
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =GreenA;
							}
							else if(hit.transform.name=="BARIERC" && BARIER_C_CLOSED==true)
							{
								
								BARIER_C_CLOSED=false;
								audioSource.PlayOneShot(BellSound, 1f);
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =RedA;
							}
							else if(hit.transform.name=="BARIERD" && BARIER_D_CLOSED==false)
							{
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =GreenA;
								BARIER_D_CLOSED=true;
								audioSource.PlayOneShot(BellSound, 1f);
							}
							else if(hit.transform.name=="BARIERD" && BARIER_D_CLOSED==true)
							{
								hit.transform.GetChild(0).GetComponent<MeshRenderer>().material =RedA;
								BARIER_D_CLOSED=false;
								audioSource.PlayOneShot(BellSound, 1f);
							}
						}
					}
				}
					
				if(Application.loadedLevel!=1)
				{
					if (BARIER_A_CLOSED) {
					
						Green1.SetActive(true);
						Red1.SetActive(false);
					
						// Unity's eulerAngles reads an x of -90 back as 270, and the speed check
						// below relies on that.
						GameObject_BARRIER_A.transform.parent.transform.rotation = Quaternion.Euler (-90, 180, 0);
					
					} else if (!BARIER_A_CLOSED) {
					
						Green1.SetActive(false);
						Red1.SetActive(true);
						GameObject_BARRIER_A.transform.parent.transform.rotation = Quaternion.Euler( 0,180,0);
					
					}
					
					if (BARIER_B_CLOSED) {
					
					
						Green2.SetActive(true);
						Red2.SetActive(false);
						
					
						GameObject_BARRIER_B.transform.parent.transform.rotation = Quaternion.Euler (-90, 0, 0);
					
					} else if (!BARIER_B_CLOSED) {
					
						Green2.SetActive(false);
						Red2.SetActive(true);
						GameObject_BARRIER_B.transform.parent.transform.rotation = Quaternion.Euler(0,0,0);
					
					}


					// C and D are null-checked, so a scene without them still runs; A and B have
					// no such check.
					if (BARIER_C_CLOSED && GameObject_BARRIER_C) {
						Green4.SetActive(true);
						Red4.SetActive(false);
						GameObject_BARRIER_C.transform.parent.transform.rotation = Quaternion.Euler (-90, 90, 0);
					
					} else if (!BARIER_C_CLOSED && GameObject_BARRIER_C) {
						
						
						GameObject_BARRIER_C.transform.parent.transform.rotation = Quaternion.Euler(0,90,0);
						Green4.SetActive(false);
						Red4.SetActive(true);
						
					}
					if (BARIER_D_CLOSED && GameObject_BARRIER_D) {
						
						GameObject_BARRIER_D.transform.parent.transform.rotation = Quaternion.Euler (-90, 270, 0);
						Green3.SetActive(true);
						Red3.SetActive(false);

						
					} else if (!BARIER_D_CLOSED && GameObject_BARRIER_D) {
						
						GameObject_BARRIER_D.transform.parent.transform.rotation = Quaternion.Euler(0,270,0);
						Green3.SetActive(false);
						Red3.SetActive(true);
						
					}

					// The speed mode comes from the rotation applied above, not from the flags. A
					// rounded 270 means tilted and sets fast; an exact 0 sets slow only while the
					// train is inside its band near the crossing.
					if(GameObject_BARRIER_C && GameObject_BARRIER_D)
					{
						if(Mathf.Round(GameObject_BARRIER_C.transform.parent.transform.eulerAngles.x)==270)
						{
							TrainsSpeedString2="fast";
						}
						
						if(GameObject_BARRIER_C.transform.parent.transform.eulerAngles.x==0)
						{
							// Train2 slows only for z between -30 and 5. With C at 0, a train at z
							// -10 switches to slow, and one at z -40 keeps its mode.
							if(Train2.transform.position.z<=5)
							{
								if(Train2.transform.position.z>=-30)
								{
									TrainsSpeedString2="slow";
								}
							}
						}


						
						if(Mathf.Round(GameObject_BARRIER_D.transform.parent.transform.eulerAngles.x)==270)
						{
							TrainsSpeedString1="fast";
						}
						
						if(GameObject_BARRIER_D.transform.parent.transform.eulerAngles.x==0)
						{
							// Train1's band is z -5 to 30.
							if(Train1.transform.position.z<=30)
							{
								if(Train1.transform.position.z>=-5)
								{
									TrainsSpeedString1="slow";
								}
							}
						}
					}
				}

				// The pause, S and slider controls show while running and hide while frozen, but
				// only in scenes with index 2 or above.
				if(Application.loadedLevel>=2)
				{
					
					if(PauseButton){
						PauseButton.SetActive(true);
					}
					if(SButton){
						SButton.SetActive(true);
					}
					if(slider){
						slider.SetActive(true);
					}
				}
				
		}
		
		else if(Time.timeScale!=1f)
		{

			if(Application.loadedLevel>=2)
			{
				
				if(PauseButton){
					PauseButton.SetActive(false);
				}
				if(SButton){
					SButton.SetActive(false);
				}
				if(slider){
					slider.SetActive(false);
				}
			}
		}


	}
	
	/// <summary>
	/// Fixed spawn points: train1 at z 255, train2 at z -255.
	/// </summary>
	public void ResetTrain1()
	{
		Train1.transform.position = new Vector3 (10.41f,0.16f,255f);
	}
	public void ResetTrain2()
	{
		Train2.transform.position = new Vector3 (-13.3f,0.16f,-255f);
	}

	/// <summary>
	/// Sets timeScale to exactly 1, which every running-state check needs, and swaps the help panel
	/// for the gameplay panel.
	/// </summary>
	public void MissionStart()
	{	
		Time.timeScale = 1f;
		Panel_Paused.SetActive (false);
		Panel_RewVideo.SetActive (false);
		Panel_Help.SetActive (false);
		Panel_Gameplay.SetActive (true);

	}

	public void RESTART()
	{
		audioSource.PlayOneShot(ButtonSound, 1f);
		// Reloading the scene runs Start again, which resets mission data, the timer and
		// passedVehicles.
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Freezes the game at 0.99, mutes all audio and shows the paused panel over gameplay; scene 1
	/// skips the ad calls.
	/// </summary>
	public void PAUSE()
	{
		if(Application.loadedLevel!=1)
			{
				AdsManager.Instance.newLevelPaused ();	
				AdsManager.Instance.ShowBannerAtBottom();
			}
		audioSource.PlayOneShot(ButtonSound, 1f);
		AudioListener.pause=true;
		Panel_Gameplay.SetActive (true);
		Panel_Paused.SetActive (true);
		Panel_RewVideo.SetActive (false);
		Panel_Help.SetActive (false);
		Time.timeScale = 0.99f;

	}

	public void RESUME()
	{

		if(Application.loadedLevel!=1)
		{
			AdsManager.Instance.HideBanner();
		}
		Panel_Gameplay.SetActive (true);
		Panel_Paused.SetActive (false);
		Panel_RewVideo.SetActive (false);
		Panel_Help.SetActive (false);
		Time.timeScale = 1f;
		// Same Sound rule as in Start: 0 or a missing key keeps audio paused.
		if(PlayerPrefs.GetInt("Sound")==0)
		{
			AudioListener.pause=true;
		}
		else
		{
			AudioListener.pause=false;
		}
		audioSource.PlayOneShot(ButtonSound, 1f);
	}

	public void NEXT()
	{
		audioSource.PlayOneShot(ButtonSound, 1f);
		// Mission 10 is the last. Below it, the mission number and scene index both advance by
		// one, so scene order must follow mission order; at 10 the current scene reloads.
		if(PlayerPrefs.GetInt("CurrentMission",1)!=10)
		{
			PlayerPrefs.SetInt ("CurrentMission",PlayerPrefs.GetInt("CurrentMission",1)+1);
		Application.LoadLevel(Application.loadedLevel + 1);
		}
		else
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void HOME()
	{
		audioSource.PlayOneShot(ButtonSound, 1f);
		Application.LoadLevel("MainMenu");
	}

	public void RateUs()
	{
		audioSource.PlayOneShot(ButtonSound, 1f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.signalgame");
	}

	/// <summary>
	/// Freezes the game behind the reward-video offer until RewardedYes or RewardedNo closes it.
	/// </summary>
	public void RewVideoPanelShow()
	{
		
		Panel_RewVideo.SetActive (true);
		Panel_Gameplay.SetActive (true);
		Panel_Paused.SetActive (false);
		Panel_Complete.SetActive (false);
		Panel_Failed.SetActive (false);
		Panel_Help.SetActive (false);
		Time.timeScale = 0.99f;
	
	}

	/// <summary>
	/// Sets 1 before the ad call, then refreezes at the end with the paused panel showing, so play
	/// continues through RESUME.
	/// </summary>
	public void RewardedYes()
	{	
		

		Time.timeScale = 1f;
		if(PlayerPrefs.GetInt ("TimeOverRewVideo")==1 && Application.loadedLevel!=1)
		{
			AdsManager.Instance.Rewardedvideo();
			// The clock is topped up to 62 only if the preference reads 2 right after the
			// AdsManager call returns. Then the next tick shows 01:01; otherwise time stays at 2.
			if(PlayerPrefs.GetInt ("TimeOverRewVideo")==2)
			{
				time = 62;
			}
		}
		Panel_RewVideo.SetActive (false);
		Panel_Gameplay.SetActive (true);
		Panel_Paused.SetActive (true);
		Panel_Complete.SetActive (false);
		Panel_Failed.SetActive (false);
		Panel_Help.SetActive (false);
		Time.timeScale = 0.99f;
	}

	/// <summary>
	/// Declining unfreezes play directly, so the clock runs from 00:02 to 00:00 and the time-over
	/// failure.
	/// </summary>
	public void RewardedNo()
	{
		
		Time.timeScale = 1f;
		Panel_RewVideo.SetActive (false);
		Panel_Gameplay.SetActive (true);
		Panel_Paused.SetActive (false);
		Panel_Complete.SetActive (false);
		Panel_Failed.SetActive (false);
		Panel_Help.SetActive (false);
	}



	/// <summary>
	/// Unlocks the next level by storing 2 under Level_ plus the next mission number, except for
	/// mission 10. This runs on every call.
	/// </summary>
	public void MissionCompleted()
	{
		if(PlayerPrefs.GetInt("CurrentMission",1)==10)
		{

		}
		else
		{
		PlayerPrefs.SetInt ("Level_"+(PlayerPrefs.GetInt("CurrentMission",1)+1),2);
		}

		// The running check makes the panel switch happen once: after it sets 0.99, later calls
		// skip it.
		if(Time.timeScale==1f)
		{
		
			AudioListener.pause=true;
			Invoke ("AdMissionComplete",1f);
			Panel_Gameplay.SetActive (true);
			Panel_Paused.SetActive (false);
			Panel_Complete.SetActive (true);
			Panel_Failed.SetActive (false);
			Panel_RewVideo.SetActive (false);
			Panel_Help.SetActive (false);
			Time.timeScale=0.99f;
		}

	}
	/// <summary>
	/// Runs a second after completion and shows ads only if the game is still frozen at 0.99; scene
	/// 1 is skipped.
	/// </summary>
	public void AdMissionComplete()
	{
		if(Time.timeScale==0.99f)
		{
			if(Application.loadedLevel!=1)
			{
				AdsManager.Instance.newLevelComplete ();
				AdsManager.Instance.ShowBannerAtBottom();
			}
		}
	}

	/// <summary>
	/// Same once-only guard as MissionCompleted, so a failure after completion does nothing, and
	/// the reverse holds too.
	/// </summary>
	public void MissionFailed()
	{
		if(Time.timeScale==1f)
		{
			Invoke ("AdMissionFailed",1f);
			Panel_Gameplay.SetActive (true);
			Panel_Paused.SetActive (false);
			Panel_Complete.SetActive (false);
			Panel_RewVideo.SetActive (false);
			Panel_Help.SetActive (false);
			Panel_Failed.SetActive (true);
			Time.timeScale=0.99f;
		}
	}

	public void AdMissionFailed()
	{
		if(Time.timeScale==0.99f)
		{
			if(Application.loadedLevel!=1)
			{
				AdsManager.Instance.newLevelfailed ();	
				AdsManager.Instance.ShowBannerAtBottom();
			}
		}
	}

	/// <summary>
	/// Missions 1 to 10 map to a start time and a goal shown as 0/N; other values leave time
	/// unchanged and show "No Data". The N values must match SetTaskData.
	/// </summary>
	void SetMissionsData()
	{
		mission =PlayerPrefs.GetInt("CurrentMission",1);
		string GoalTask="No Data";
		if(mission==1)
		{ 
			time=75;
			GoalTask="0/10";
		
		}
		if(mission==2)
		{
			time=105;
			GoalTask="0/15";
		}
		if(mission==3)
		{
			time=75;
			GoalTask="0/20";
		}
		if(mission==4)
		{
			time=100;
			GoalTask="0/30";
		}
		if(mission==5)
		{
			time=150;
			GoalTask="0/50";
		}
		if(mission==6)
		{
			time=180;
			GoalTask="0/60";
		}
		if(mission==7)
		{
			time=210;
			GoalTask="0/70";
		}
		if(mission==8)
		{
			time=250;
			GoalTask="0/80";
		}
		if(mission==9)
		{
			time=310;
			GoalTask="0/100";
		}
		if(mission==10)
		{
			time=370;
			GoalTask="0/120";
		}
		TaskTimer.text= GoalTask;


	}
	/// <summary>
	/// Recomputes the mission's vehicle target, shows passed/target and completes the mission once
	/// passedVehicles reaches it; e.g. mission 4 with 30 passed shows 30/30 and completes. For a
	/// mission outside 1 to 10 the target is 0, so any call completes.
	/// </summary>
	public void SetTaskData()
	{
		int MaxVehicle=0;
		if(mission==1)
		{ 
			
			MaxVehicle=10;
			
		}
		if(mission==2)
		{
			
			MaxVehicle=15;
		}
		if(mission==3)
		{
			
			MaxVehicle=20;
		}
		if(mission==4)
		{
		
			MaxVehicle=30;
		}
		if(mission==5)
		{
			
			MaxVehicle=50;
		}
		if(mission==6)
		{
			
			MaxVehicle=60;
		}
		if(mission==7)
		{
			
			MaxVehicle=70;
		}
		if(mission==8)
		{
			
			MaxVehicle=80;
		}
		if(mission==9)
		{
			
			MaxVehicle=100;
		}
		if(mission==10)
		{
			
			MaxVehicle=120;
		}
		TaskTimer.text= ""+passedVehicles+"/"+MaxVehicle;
		if(MaxVehicle<=passedVehicles)
		{
			MissionCompleted();
		}

	}

	/// <summary>
	/// Picks the help text by mission; missions 6 and 8 add an instruction about train signals and
	/// an ambulance.
	/// </summary>
	public void HelpForMissions()
	{
		string MissionDetail="No Data";

		if(mission==1)
		{ 
			
			MissionDetail=" > : MISSION 1 \n > : Click On Barriers to Control Crossing. \n > : Pass 10 vehicles From Railway Line road Cross."; 
			
		}
		if(mission==2)
		{
			 MissionDetail=" > : MISSION 2 \n > : Click On Barriers to Control Crossing. \n > : Pass 15 vehicles From Railway Line road Cross.";
		}
		if(mission==3)
		{
			 MissionDetail=" > : MISSION 3 \n > : Click On Barriers to Control Crossing. \n > : Pass 20 vehicles From Railway Line road Cross.";
		}
		if(mission==4)
		{
			 MissionDetail=" > : MISSION 4 \n > : Click On Barriers to Control Crossing. \n > : Pass 30 vehicles From Railway Line road Cross.";
		}
		if(mission==5)
		{
			 MissionDetail=" > : MISSION 5 \n > : Click On Barriers to Control Crossing. \n > : Pass 50 vehicles From Railway Line road Cross.";
		}
		if(mission==6)
		{
			 MissionDetail=" > : MISSION 6 \n > : Click On Barriers to Control Crossing. \n > : Pass 60 vehicles From Railway Line road Cross. Stop Train using Train Signals and Pass Ambulance Fast";
		}
		if(mission==7)
		{
			 MissionDetail=" > : MISSION 7 \n > : Click On Barriers to Control Crossing. \n > : Pass 70 vehicles From Railway Line road Cross.";
		}
		if(mission==8)
		{
			 MissionDetail=" > : MISSION 8 \n > : Click On Barriers to Control Crossing. \n > : Pass 80 vehicles From Railway Line road Cross. Stop Train using Train Signals and Pass Ambulance Fast";
		}
		if(mission==9)
		{
			MissionDetail=" > : MISSION 9 \n > : Click On Barriers to Control Crossing. \n > : Pass 100 vehicles From Railway Line road Cross.";
		}
		if(mission==10)
		{
			MissionDetail=" > : MISSION 10 \n > : Click On Barriers to Control Crossing. \n > : Pass 120 vehicles From Railway Line road Cross.";
		}
		// Depends on Panel_Help's child order: child 3 gets the mission text, and children 1 and 2
		// are only recoloured.
		Panel_Help.transform.GetChild (3).transform.GetComponent<Text>().text= MissionDetail;
		Panel_Help.transform.GetChild (3).transform.GetComponent<Text>().color=Color.yellow;
		Panel_Help.transform.GetChild (1).transform.GetComponent<Text>().color=Color.black;
		Panel_Help.transform.GetChild (2).transform.GetComponent<Text>().color=Color.white;
	

	}



}
