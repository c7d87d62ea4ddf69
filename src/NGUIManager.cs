using UnityEngine;

public class NGUIManager : MonoBehaviour {

	public GameObject road, mainMenu, storeMenu, settingsMenu, tutorialMenu, selectionMenu, gameHUD, gameOver, musicON, musicOFF;
	public UISlider fuelBar;
	public UILabel gameScore_HUD, gameScore_gameover, totalScore_gameover, totalScore_selection;
	public GameObject[] trucks;
	public GameObject unlockSelection;
	public GameObject[] unlockTrucks;
	public GameObject objNoAdd, selectSelection, unlockAllSelection;


	public bool DeleteAll;
	private bool deathReported;

	private static NGUIManager _instance = null;

	public static NGUIManager Instance
	{
		get{

			if(_instance == null){

				_instance = FindObjectOfType(typeof(NGUIManager)) as NGUIManager;
			}
			return _instance;
		}

	}
	 
	void Awake(){
		
		if(DeleteAll){
			PlayerPrefs.DeleteAll();
			}
	
	}

	void Start () {
		mainMenu.SetActive(true);
		storeMenu.SetActive(false);
		road.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
	


		if(Preferences.Instance.musicEnabled == true){
			musicON.SetActive(true);
			musicOFF.SetActive(false);
		}else{
			musicOFF.SetActive(true);
			musicON.SetActive(false);
		}


	}



	#region Store_Menu

	void StoreMenu()
	{
		Main.Instance.mainstate = Main.MainStates.SETTINGS;
		settingsMenu.SetActive(false);
		road.SetActive(false);
		mainMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
		storeMenu.SetActive(true);
		
		Debug.Log("Menu_Settings");
	}

	void StoreMenu2()
	{
		Main.Instance.mainstate = Main.MainStates.SETTINGS;
		settingsMenu.SetActive(false);
		road.SetActive(false);
		mainMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
		storeMenu.SetActive(true);
		
		Debug.Log("Menu_Settings");
	}





	#endregion

	#region Main_Menu





	void MainMenu_PlaySingle()
	{
		Main.Instance.singlePlayer = true;
		Main.Instance.mainstate = Main.MainStates.SELECTION;
		road.SetActive(true);
		selectionMenu.SetActive(true);
		mainMenu.SetActive(false);
		storeMenu.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);

		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex == i){

				trucks[i].SetActive(true);

			}else{

				trucks[i].SetActive(false);
			}
		}

		Debug.Log("Menu_PlaySingle");
	}

	void MainMenu_Play()
	{
		Main.Instance.singlePlayer = false;
		Main.Instance.mainstate = Main.MainStates.SELECTION;
		road.SetActive(true);
		selectionMenu.SetActive(true);
		mainMenu.SetActive(false);
		storeMenu.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
	
		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex == i){
				
				trucks[i].SetActive(true);
				
			}else{
				
				trucks[i].SetActive(false);
			}
		}
		

		Debug.Log("Menu_Play");
	}

	void MainMenu_Settings()
	{
		Main.Instance.mainstate = Main.MainStates.SETTINGS;
		settingsMenu.SetActive(true);
		road.SetActive(false);
		storeMenu.SetActive(false);
		mainMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);


		if(Preferences.Instance.musicEnabled == true){
			musicON.SetActive(true);
			musicOFF.SetActive(false);
		}else{
			musicOFF.SetActive(true);
			musicON.SetActive(false);
		}


		Debug.Log("Menu_Settings");
	}

	void MainMenu_More()
	{

		AdsAPI.Instance.UpsightShowAd("more_games");

	    Debug.Log("Menu_More");
	}

	void MainMenu_GameCenter()
	{
		
	    Debug.Log("Menu_GC");
	}

	#endregion

	#region Setting_Menu

	public void Setting_Back()
	{
		Main.Instance.mainstate = Main.MainStates.MENU;
		mainMenu.SetActive(true);
		road.SetActive(false);
		storeMenu.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
		
	    Debug.Log("Setting_Back");
	}

	void Setting_Music()
	{

		Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
		Preferences.Instance.SaveConfigs();


		if(Preferences.Instance.musicEnabled == true){
			musicON.SetActive(true);
			musicOFF.SetActive(false);
		}else{
			musicOFF.SetActive(true);
			musicON.SetActive(false);
		}
	    
	}

	void Setting_RateGame()
	{
		 Application.OpenURL("market://details?id=com.talvovel.football");
	    Debug.Log("RateGame");
	}

	public void Setting_Instructions()
	{
		Main.Instance.mainstate = Main.MainStates.TUTORIAL;
		tutorialMenu.SetActive(true);
		road.SetActive(false);
		mainMenu.SetActive(false);
		settingsMenu.SetActive(false);
		storeMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);

	    Debug.Log("Setting_instruc");
	}

	#endregion

	#region Tutorial_Menu

	void Tutorial_Back()
	{
		if(Main.Instance.singlePlayer == true){

			gameOver.SetActive(false);
			mainMenu.SetActive(false);
			gameHUD.SetActive(true);
			tutorialMenu.SetActive(false);
			Main.Instance.mainstate = Main.MainStates.GAME;
	
		}else{

			if(NextPeerManager.gameStart == false ){
				Main.Instance.mainstate = Main.MainStates.MENU;
				settingsMenu.SetActive(true);
				road.SetActive(false);
				mainMenu.SetActive(false);
				tutorialMenu.SetActive(false);
				selectionMenu.SetActive(false);
				gameHUD.SetActive(false);
				gameOver.SetActive(false);
				
				Debug.Log("Tutorial_Back");
				
				if(Preferences.Instance.musicEnabled == true){
					musicON.SetActive(true);
					musicOFF.SetActive(false);
				}else{
					musicOFF.SetActive(true);
					musicON.SetActive(false);
				}
			}else{

				gameOver.SetActive(false);
				mainMenu.SetActive(false);
				gameHUD.SetActive(true);
				tutorialMenu.SetActive(false);
				Main.Instance.mainstate = Main.MainStates.GAME;
			}

		}
	}



	#endregion
	
	#region Selection_Menu

	void Selection_Restore()
	{
		Debug.Log("restore");
		UnibillAPI.Instance.RestoreAllItems();
	}

	void Selection_GetFreePoints()
	{
		Debug.Log("Vungle");


		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			
						
		}else{


			if (AdsAPI.Instance.VungleIsVideoAvailable())
			{
				SoundManager.Instance.Menu.volume = 0;
				
				   AdsAPI.Instance.VungleShowIncentiveVideo();

			}

		}
	}

	void Selection_Test()
	{
		Debug.Log("Selection_Test");

		Preferences.Instance.totalScore += 10000;
		Preferences.Instance.SaveConfigs();


	}

	void Selection_Select()
	{
		Debug.Log("Selection_Select");
		Preferences.Instance.playerIndex = Preferences.Instance.truckIndex;

		LevelManager.Instance.UpdatePlayer();
		
		Preferences.Instance.SaveConfigs();
		Selection_Play();
	}

	void Selection_Next()
	{
		Preferences.Instance.truckIndex++;
		
		if(Preferences.Instance.truckIndex >= trucks.Length){
			Preferences.Instance.truckIndex = 0;
		}
		

		trucks[Preferences.Instance.truckIndex].GetComponent<UISprite>().depth = 0;

		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex == i){
				
				trucks[i].SetActive(true);

				trucks[i].GetComponent<UISprite>().depth = -1;

			}
		}

		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex != i){
				trucks[i].SetActive(false);
				trucks[i].GetComponent<UISprite>().depth = 0;
				
			}
		}		
		
		Debug.Log("Selection_Next");
	}

	void Selection_Prev()
	{
		Preferences.Instance.truckIndex--;
		
		if(Preferences.Instance.truckIndex < 0){
			Preferences.Instance.truckIndex = trucks.Length -1;
		}
		
		trucks[Preferences.Instance.truckIndex].GetComponent<UISprite>().depth = 0;

		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex == i){
				
				trucks[i].SetActive(true);
				
				trucks[i].GetComponent<UISprite>().depth = -1;
				
			}
		}
		
		for(int i=0;i<trucks.Length;i++)
		{
			if(Preferences.Instance.truckIndex != i){
				trucks[i].SetActive(false);
				trucks[i].GetComponent<UISprite>().depth = 0;
				
			}
		}		
		
		Debug.Log("Selection_Prev");
	}


	public void Selection_Play()
	{
		gameHUD.SetActive(true);
		road.SetActive(false);
		mainMenu.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameOver.SetActive(false);

		Debug.Log("Selection_Play");
		Debug.Log("singlePLAYER:" +Main.Instance.singlePlayer);

		if(Application.platform == RuntimePlatform.Android && Main.Instance.singlePlayer != true){

			NextPeerManager.NextPeer_Launch();
			}
		else { Instance.Setting_Instructions(); }
	}


	#endregion
	
	
	
	#region GameOver_Menu
	
	void GameOver_TryAgain()
	{
		gameHUD.SetActive(true);
		road.SetActive(false);
		mainMenu.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameOver.SetActive(false);

		Player.Instance.Coins =0;

		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){

					if(Main.Instance.singlePlayer != true ){
						Debug.Log("GameOver_tryagain:Nextpeer");
							NextPeerManager.NextPeer_Launch();

					}else {Debug.Log("GameOver_tryagain:SinglePlayer"); Instance.Setting_Instructions();}
			
			}else{

					Instance.Setting_Instructions();
					Debug.Log("GameOver_tryagain");
				}
	}
	
	void Selection_Unlock()
	{
		Debug.Log("Selection_unlock");

		if(Preferences.Instance.truckIndex == 2 ){

			if(Preferences.Instance.totalScore >= 25000 && Preferences.Instance.truckUnlock[(Preferences.Instance.truckIndex-1)] == 1)
			{
				Preferences.Instance.truckUnlock[Preferences.Instance.truckIndex]=1;
				Preferences.Instance.totalScore -= 25000;
				Preferences.Instance.SaveConfigs();

			}

		}else if(Preferences.Instance.truckIndex == 3 ){
			
			if(Preferences.Instance.totalScore >= 25000 && Preferences.Instance.truckUnlock[(Preferences.Instance.truckIndex-1)] == 1)
			{
				Preferences.Instance.truckUnlock[Preferences.Instance.truckIndex]=1;
				Preferences.Instance.totalScore -= 25000;
				Preferences.Instance.SaveConfigs();
				
			}
			
		}else if(Preferences.Instance.truckIndex == 4 )
		{
			
			if(Preferences.Instance.totalScore >= 5000 && Preferences.Instance.truckUnlock[(Preferences.Instance.truckIndex-1)] == 1)
			{
				Preferences.Instance.truckUnlock[Preferences.Instance.truckIndex]=1;
				Preferences.Instance.totalScore -= 5000;
				Preferences.Instance.SaveConfigs();
				
			}
			
		}

	}

	void UnlockAll(){
		Debug.Log("unlockAll");

		NextPeerManager.FLG_Unlockall();

		#if !FOR_AMAZON
		UnibillAPI.Instance.PurchaseItem("com.talvovel.football.unlockall");
		#endif


		}


	void NoAds(){
		Debug.Log("NO ADS");


		NextPeerManager.FLG_NoAds();

		#if !FOR_AMAZON
		UnibillAPI.Instance.PurchaseItem("com.talvovel.football.noads");
		#endif
	}

	void StoreDoubleGas(){
		Debug.Log("DoubleGas");

		NextPeerManager.FLG_BuyDoubleHealth();

		#if !FOR_AMAZON
		UnibillAPI.Instance.PurchaseItem("com.talvovel.football.health");

		#endif

		}


	void StoreDoubleInvisibility(){
		Debug.Log("DoubleInvisibility");


		#if !FOR_AMAZON
		UnibillAPI.Instance.PurchaseItem("com.talvovel.football.speedburst");

		#endif

		}


	void StoreCoins(){
		Debug.Log("Coins");


		NextPeerManager.FLG_BuyCoins();

		#if !FOR_AMAZON
		UnibillAPI.Instance.PurchaseItem("com.talvovel.football.coins");

		#endif


		}
	
	void GameOver_MainMenu()
	{
		Main.Instance.mainstate = Main.MainStates.MENU;
		mainMenu.SetActive(true);
		road.SetActive(false);
		settingsMenu.SetActive(false);
		tutorialMenu.SetActive(false);
		selectionMenu.SetActive(false);
		gameHUD.SetActive(false);
		gameOver.SetActive(false);
		
		Debug.Log("GameOver_mainmenu");
		
		
		LevelManager.Instance.levelstate = LevelManager.LevelStates.GAMEOVER;
	}
	
	void Game_MainMenu()
	{
		Debug.Log("menuuuu");
		if (NextPeerManager.gameStart)
		{
			
			Debug.Log("NGUIMANAGER::Going To exit game");
			NextPeerManager.NextPeer_UserWishesToExit();
			
		}

		LevelManager.Instance.levelstate = LevelManager.LevelStates.GAMEOVER;


		
		Setting_Back();

		if(Preferences.Instance.noadd !=1){
			AdsAPI.Instance.ShowAllAds("main_menu");
		}
	}
	
	#endregion

	#region Unibill

	void Update()
	{

		if(Main.Instance.mainstate == Main.MainStates.MENU){
				Main.Instance.singlePlayer = false;

				if(Preferences.Instance.noadd == 1)
				{
					objNoAdd.SetActive(false);
	
				}


		}else if(Main.Instance.mainstate == Main.MainStates.SETTINGS){


		}else if(Main.Instance.mainstate == Main.MainStates.TUTORIAL){




		}else if(Main.Instance.mainstate == Main.MainStates.SELECTION){
			
			road.SetActive(true);

			if(Preferences.Instance.truckUnlock[3].Equals(1)){

					unlockAllSelection.SetActive(false);

			}

			for(int i =0 ;i < unlockTrucks.Length;i++)
			{
				if(Preferences.Instance.truckIndex ==i)
				{
					
					unlockTrucks[Preferences.Instance.truckIndex].SetActive(true);
					
				}else{

					unlockTrucks[i].SetActive(false);
				}
			}

			totalScore_selection.text = Preferences.Instance.totalScore.ToString();

			if(Preferences.Instance.truckUnlock[Preferences.Instance.truckIndex].Equals(1)){
						unlockSelection.SetActive(false);
						selectSelection.SetActive(true);
			}else{
				unlockSelection.SetActive(true);
				selectSelection.SetActive(false);
			}
			
			
		}else if(Main.Instance.mainstate == Main.MainStates.GAME){
			
			if(!road.activeSelf){
				
				road.SetActive(true);
			}
			
			if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME){
				
				gameScore_HUD.text = Player.Instance.Coins.ToString();
				deathReported = false;
				fuelBar.sliderValue = Player.Instance.CheckTime /30;

				if(NextPeerManager.gameStart && Main.Instance.singlePlayer != true ){ 
					NextPeerManager.NextPeer_UpdateScore(Player.Instance.Coins); 

					}
			}
			
		}else if(Main.Instance.mainstate == Main.MainStates.GAMEOVER){

			gameOver.SetActive(true);
			mainMenu.SetActive(false);
			gameHUD.SetActive(false);
			road.SetActive(true);
			settingsMenu.SetActive(false);
			tutorialMenu.SetActive(false);
			selectionMenu.SetActive(false);

			totalScore_gameover.text = Preferences.Instance.totalScore.ToString();
			gameScore_gameover.text = Player.Instance.Coins.ToString();

			if(NextPeerManager.gameStart && !deathReported){
				NextPeerManager.NextPeer_OnDeath(Player.Instance.Coins);
				deathReported = true;
			}

		}
	}



	void YesButtonClicked()
	{
		StoreMenu();
	}






	void VideoWatchedComplete()
	{
		Preferences.Instance.totalScore += 100;
		Preferences.Instance.SaveConfigs();

		SoundManager.Instance.Menu.volume = 0.75f;

		NextPeerManager.ShowVideoMessageBonus();

	}





	#endregion
}
