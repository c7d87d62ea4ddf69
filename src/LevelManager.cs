using UnityEngine;

/// <summary>
/// Starts a run from the chosen player template when the game state begins, and ends it at empty
/// fuel, banking the run's coins.
/// </summary>
public class LevelManager : MonoBehaviour {

	public enum LevelStates { GAME, GAMEOVER }

	public LevelStates levelstate = LevelStates.GAMEOVER;
	public GameObject[] players;
	private GameObject player;

	private static LevelManager _instance = null;

	public static LevelManager Instance
	{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
			}
			return _instance;
		}
	}

	void Start () {
		UpdatePlayer();
	}

	public void UpdatePlayer(){
		player = players[Preferences.Instance.playerIndex];
	}

	void Update () {
		if(levelstate != LevelStates.GAME){
			if(Main.Instance.mainstate == Main.MainStates.GAME){
				Instantiate(player);
				levelstate = LevelStates.GAME;
			}
		}else if(Player.Instance.CheckTime <= 0){
			Preferences.Instance.totalScore += Player.Instance.Coins;
			Preferences.Instance.SaveConfigs();
			levelstate = LevelStates.GAMEOVER;
			Main.Instance.mainstate = Main.MainStates.GAMEOVER;
		}
	}
}
