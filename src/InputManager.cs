using UnityEngine;

/// <summary>
/// Steering input: the accelerometer's x and the left and right arrow keys.
/// </summary>
public class InputManager : MonoBehaviour {

	private static InputManager _instance = null;

	public static InputManager Instance
	{
		get{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(InputManager)) as InputManager;
			}
			return _instance;
		}
	}

	public float GetAccelerometer(){
		return Input.acceleration.x;
	}

	public bool GetLeftPressed(){
		return Input.GetKey(KeyCode.LeftArrow);
	}

	public bool GetRightPressed(){
		return Input.GetKey(KeyCode.RightArrow);
	}
}
