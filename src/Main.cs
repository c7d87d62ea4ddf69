using UnityEngine;

/// <summary>
/// The game's state, which the menus and the level follow.
/// </summary>
public class Main : MonoBehaviour {

	public enum MainStates { MENU, SETTINGS, TUTORIAL, SELECTION, GAME, GAMEOVER }

	public MainStates mainstate = MainStates.MENU;
	public bool singlePlayer;

	private static Main _instance = null;

	public static Main Instance
	{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(Main)) as Main;
			}
			return _instance;
		}
	}
}
