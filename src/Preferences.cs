/*
 * Holds the saved settings and progress as public fields: the Instance getter finds the component
 * and loads every field from PlayerPrefs once, and SaveConfigs writes each back under the same
 * key. Other code changes the fields directly, and nothing is stored until SaveConfigs runs.
 */
using UnityEngine;

/// <summary>
/// Settings and progress: loaded from PlayerPrefs when first used, written back by SaveConfigs.
/// </summary>
public class Preferences : MonoBehaviour {

	public bool musicEnabled;
	public int truckIndex, playerIndex, totalScore, noadd, doubleGas;
	public int[] truckUnlock = new int[5];

	private static Preferences _instance = null;

	public static Preferences Instance
	{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(Preferences)) as Preferences;
				// An active Preferences component must exist, or _instance stays null and
				// LoadConfigs throws.
				_instance.LoadConfigs();
			}
			return _instance;
		}
	}

	void LoadConfigs(){
		musicEnabled = PlayerPrefs.GetInt("musicEnabled", 1) == 1;
		truckIndex = PlayerPrefs.GetInt("truckIndex", 0);
		playerIndex = PlayerPrefs.GetInt("playerIndex", 0);
		totalScore = PlayerPrefs.GetInt("totalScore", 0);
		noadd = PlayerPrefs.GetInt("noadd", 0);
		doubleGas = PlayerPrefs.GetInt("doubleGas", 0);
		for(int i=0;i<truckUnlock.Length;i++){
			// Trucks 0 and 1 default to unlocked, so a fresh save reads {1, 1, 0, 0, 0}.
			truckUnlock[i] = PlayerPrefs.GetInt("truckUnlock" + i, i <= 1 ? 1 : 0);
		}
	}

	public void SaveConfigs(){
		PlayerPrefs.SetInt("musicEnabled", musicEnabled ? 1 : 0);
		PlayerPrefs.SetInt("truckIndex", truckIndex);
		PlayerPrefs.SetInt("playerIndex", playerIndex);
		PlayerPrefs.SetInt("totalScore", totalScore);
		PlayerPrefs.SetInt("noadd", noadd);
		PlayerPrefs.SetInt("doubleGas", doubleGas);
		for(int i=0;i<truckUnlock.Length;i++){
			PlayerPrefs.SetInt("truckUnlock" + i, truckUnlock[i]);
		}
		PlayerPrefs.Save();
	}
}
