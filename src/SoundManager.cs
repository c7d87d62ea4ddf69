using UnityEngine;

/// <summary>
/// Holds the menu music and keeps it muted while music is switched off.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource Menu;

	private static SoundManager _instance = null;

	public static SoundManager Instance
	{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}
			return _instance;
		}
	}

	void Update () {
		Menu.mute = !Preferences.Instance.musicEnabled;
	}
}
