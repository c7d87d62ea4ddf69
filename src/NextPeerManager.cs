/*
 * Connects the Nextpeer tournament SDK and Flurry analytics to the game's menus. Start opens an
 * analytics session and, outside the editor, sets up Nextpeer once with notification and ranking
 * settings and the configured tournament, while OnEnable and OnDisable attach and detach four
 * tournament and dashboard callbacks. Those callbacks and the static launch and report methods
 * share two static flags, npStart and gameStart, which NGUIManager also reads to choose between
 * HUD and menus and to decide when to report scores. Each step writes messageString, which OnGUI
 * draws every frame, and each FLG_ method logs one named analytics event.
 */
using UnityEngine;

public class NextPeerManager : MonoBehaviour
{
    public string FLURRY_API = string.Empty;
    public string NEXTPEER_ID = string.Empty;
    public string NEXTPEER_Tournament = string.Empty;
		private static NextPeerManager _instance;
		public static NextPeerManager Instance
		{
				get
				{
						if (_instance == null)
								_instance = FindObjectOfType(typeof(NextPeerManager)) as NextPeerManager;
						return _instance;
				}
		}
		/// <summary>
		/// Static, so one switch gates both the callback subscriptions and the initialization for
		/// every instance.
		/// </summary>
		public static bool isNPEnable = true;
		/// <summary>
		/// gameStart is true from NPTournamentStart until the tournament ends or the dashboard
		/// returns to the game; npStart is true from NextPeer_Launch until NextPeer_OnDeath or
		/// NPTournamentEnd.
		/// </summary>
		public static bool gameStart, npStart;
		public static string messageString = "NIL";

		protected void OnEnable()
		{
				if(isNPEnable)
				{
						Nextpeer.DidTournamentStartWithDetails += NPTournamentStart;
						Nextpeer.DidTournamentEnd += NPTournamentEnd;
						Nextpeer.DashboardDidDisappear += NPDashboardDidDisappear;
						Nextpeer.DashboardDidReturnToGame += NPDashboardDidReturnToGame;
				}
		}
   
		protected void OnDisable()
		{
				if(isNPEnable)
				{
						Nextpeer.DidTournamentStartWithDetails -= NPTournamentStart;
						Nextpeer.DidTournamentEnd -= NPTournamentEnd;
						Nextpeer.DashboardDidDisappear -= NPDashboardDidDisappear;
						Nextpeer.DashboardDidReturnToGame -= NPDashboardDidReturnToGame;
				}
		}
		/// <summary>
		/// Closes the analytics session that Start opens.
		/// </summary>
		void OnDestroy()
		{
				FlurryAgent.Instance.onEndSession();
		}

		void Start()
		{
        FlurryAgent.Instance.onStartSession(FLURRY_API);
        // NPInitialized is static and set only after Init succeeds, so a second manager or a
        // reload skips this block; in the editor it never runs.
        if (!Application.isEditor && isNPEnable && !NPInitialized)
        {
          	messageString = "NExTPEER INIT";
            // optional: let us set up some global settings for Nextpeer
            NPGameSettings nextpeerSettings = new NPGameSettings();
						messageString = "NExTPEER Settings";
         nextpeerSettings.NotificationPosition = NPNotificationPosition.BOTTOM;
						nextpeerSettings.RankingDisplayAlignment = NPRankingDisplayAlignment.RIGHT;
						nextpeerSettings.RankingDisplayStyle = NPRankingDisplayStyle.SPINNER;

						Debug.Log("Nextpeer:Going to initialize");
						messageString = "Going to initialize";
            Nextpeer.Init(NEXTPEER_ID, nextpeerSettings);
						messageString = "NP initialize";
            Nextpeer.AddWhitelistTournament(NEXTPEER_Tournament);
						messageString = "NP Tournament";
						NPInitialized = true;
						isNPEnable = true;
        } 
		}		
		void OnGUI ()
	 {
			 GUI.skin.label.fontSize = 32;
			 GUI.skin.label.normal.textColor = Color.clear;
			 GUI.Label(new Rect(50, 300, 600, 50), "DEBUG: " + messageString);
	 }

		void Update()
		{
		}

		public static bool NPInitialized;



		public static void FLG_GC()
		{
			FlurryAgent.Instance.logEvent("GC");
		}

		public static void FLG_Store_Selection()
		{
			FlurryAgent.Instance.logEvent("StoreButtonSelection");
		}

		public static void FLG_Unlockall()
		{
			FlurryAgent.Instance.logEvent("UnlockAll");
		}

		public static void FLG_TryAgain()
		{
			FlurryAgent.Instance.logEvent("TryAgain");
		}

		public static void FLG_Store_GameOver()
		{
			FlurryAgent.Instance.logEvent("StoreButtonGameOver");
		}

		public static void FLG_BuyCoins()
		{
			FlurryAgent.Instance.logEvent("BuyCoins");
		}
		
		public static void FLG_BuyDoubleHealth()
		{
			FlurryAgent.Instance.logEvent("BuyDoubleHealth");
		}

		public static void FLG_NoAds()
		{
			FlurryAgent.Instance.logEvent("NOADS");
		}

		public static void FLG_ShowAds()
		{
			FlurryAgent.Instance.logEvent("NumberofAds");
		}


		public static void ShowVideoMessage(){

		}

		public static void ShowVideoMessageBonus(){
			
		}

	#region UnityVideoAd
		public static void PlayVungleVideo(){

		}

		public static void AlertView(int num){

		}



#endregion
		/// <summary>
		/// gameStart is set before Setting_Instructions, so when the player leaves the tutorial,
		/// NGUIManager.Tutorial_Back sees a started game and shows the HUD instead of the settings
		/// menu.
		/// </summary>
		private void NPTournamentStart(NPTournamentStartDataContainer obj)
		{
				messageString = "NEXTPEER TournamentStart";
		
				Debug.Log("NP going to start game");

				gameStart = true;

			NGUIManager.Instance.Setting_Instructions();

				Debug.Log("NP Game Started");

		}

		/// <summary>
		/// Setting_Back sets mainstate to MENU, so the GAMEOVER written just before is replaced
		/// within this call and the main menu is what shows.
		/// </summary>
		private void NPTournamentEnd()
		{
			Debug.Log("ON DEATH");

			messageString = "NEXTPEER TournamentEND";


			npStart = false;

			Main.Instance.mainstate = Main.MainStates.GAMEOVER;
			gameStart = false;
			NGUIManager.Instance.Setting_Back();

		}

		private void NPDashboardDidDisappear()
		{	
			Debug.Log("NPDashboardDidDisappear");
			messageString = "NEXTPEER NPDashboardDidDisappear";
			NGUIManager.Instance.Setting_Back();
		}

		/// <summary>
		/// A dashboard that was launched but never started a tournament has npStart true and
		/// gameStart false, so the player goes back to the main menu; any other case enters
		/// GAMEOVER, which NGUIManager.Update turns into the game-over panel next frame.
		/// </summary>
		private void NPDashboardDidReturnToGame()
		{
			Debug.Log("Going to show Main Menu");
			messageString = "NEXTPEER DidReturnToGame";
			if(!gameStart && npStart) 
			{
			NGUIManager.Instance.Setting_Back();
			}
			else 
			{
			Main.Instance.mainstate = Main.MainStates.GAMEOVER;
			gameStart = false;

			}
		}

		/// <summary>
		/// Unlike Start, this passes an empty ID and no settings and leaves NPInitialized
		/// unchanged.
		/// </summary>
		public static void NextpeerInitialize()
		{
			Debug.Log("NEXTPEER INITIALIZED");

			Nextpeer.Init (string.Empty, null);
		
			Debug.Log("DONE");
		
			messageString = "NEXTPEER INITIALIZED";
		
		}

		/// <summary>
		/// npStart marks an open dashboard that has no tournament yet, the case
		/// NPDashboardDidReturnToGame checks for.
		/// </summary>
		public static void NextPeer_Launch()
		{
			Debug.Log("NEXTPEER LAUNCHED");

			Nextpeer.LaunchDashboard();

			Debug.Log("DONE");

			messageString = "NEXTPEER LAUNCHED";

			npStart = true;
		}

		/// <summary>
		/// NGUIManager.Update calls this every frame of a multiplayer game; the int is cast to uint
		/// for the SDK.
		/// </summary>
		public static void NextPeer_UpdateScore(int score)
		{
			messageString = "NEXTPEER score updated";
			Nextpeer.ReportScoreForCurrentTournament((uint)score);
		}

		/// <summary>
		/// NGUIManager calls this once per game over, guarded by its deathReported flag; clearing
		/// npStart makes a later dashboard return take the GAMEOVER branch.
		/// </summary>
		public static void NextPeer_OnDeath(int score)
		{
			Debug.Log("ON DEATH");

			npStart = false;
			
			messageString = "NEXTPEER On Death";
			Nextpeer.ReportControlledTournamentOverWithScore((uint)score);
		}
		
		public static void NextPeer_UserWishesToExit()
		{
			
			Nextpeer.ReportForfeitForCurrentTournament();

		}
		





}
