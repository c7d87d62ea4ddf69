/*
 * Moves and animates the runner while LevelManager is in its GAME state, and destroys it once the
 * level reaches GAMEOVER. Each frame it plays the run animation, starts a shove on Space or a new
 * touch, drains the CheckTime fuel, then steers from the accelerometer or left and right input,
 * adds gravity and moves the CharacterController. NGUIManager reads Coins for the score and
 * CheckTime divided by 30 for the fuel bar. Instance is set only in Awake.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	
	private static Player instance;
	
	public static Player Instance
	{
		get
		{
			return instance;
		}
	}
	
	public CharacterController controller;
	public GameObject animationObject;
	

	/// <summary>
	/// Fuel in seconds; AddClock caps it at 30, while TimeCheck and ApplyDamage can take it below
	/// zero.
	/// </summary>
	public float CheckTime;
	
	private int _coins;
	public int Coins
	{
		get{
				
				return _coins;
		}
		
		set{
				_coins = value;
				
		}
		
	}
	
	
	private Vector3 linearVector;
	public float wheelAcceleration = 10f;
	public float torqueAcceleration = 32f;
	public float maxrotor = 10f;
	
	public bool isShove;
	
	
	
	
	void Awake(){
			instance = this;
	}
	
	void Start () {
			Coins = 0;
	}


	/// <summary>
	/// With doubleGas, trucks 0–1 drain at a third and trucks from 2 up at a quarter of real time;
	/// without it, trucks 2 and 3 drain at half and the rest at full rate. A full 30 lasts 90 s on
	/// truck 0 with doubleGas and 60 s on truck 3 without.
	/// </summary>
	void TimeCheck(){





		if( Preferences.Instance.doubleGas == 1){
			
			if(Preferences.Instance.truckIndex <=1)
			{
				
				
				CheckTime -= Time.deltaTime/3;
				
			}else if(Preferences.Instance.truckIndex >=2)
			{
				
				CheckTime -= Time.deltaTime/4;
				
			}

		}else{

			if(Preferences.Instance.truckIndex ==2 || Preferences.Instance.truckIndex ==3){

					Debug.Log("3");
					CheckTime -= Time.deltaTime/2;


			}else{

				CheckTime -= Time.deltaTime;

				}

		}
	}

	
	void PlayAnim()
	{
		animationObject.gameObject.GetComponent<Animation>()["runwithball"].speed = 1.5f;
		animationObject.gameObject.GetComponent<Animation>().PlayQueued("runwithball").speed = 1.5f;

	}
	
	
	void Update () {
			
			if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
			{		

			if(animationObject.gameObject.GetComponent<Animation>().IsPlaying("shove") ){
				isShove = true;
			}else{
				isShove = false;
			}



			// && binds tighter than ||, so either Space or a touch that began this frame counts; a
			// playing gethit blocks the shove.
			if(Input.GetKeyDown(KeyCode.Space) || Input.touchCount >0 && Input.GetTouch(0).phase ==TouchPhase.Began)
			{
				if (!animationObject.gameObject.GetComponent<Animation>().IsPlaying("gethit")){
				animationObject.gameObject.GetComponent<Animation>().Play("shove");

				}
			 }

			
					PlayAnim();

					PlayCarSound();
					
					TimeCheck();



			   
				// compute the acceleration each update
				linearVector = Vector3.zero;
			
				// The accelerometer takes priority; the keys are read only when it reports exactly
				// 0.
				if(InputManager.Instance.GetAccelerometer() != 0){
				
						
				 linearVector.x = -torqueAcceleration*InputManager.Instance.GetAccelerometer()*Time.deltaTime;
				
				}else if (InputManager.Instance.GetLeftPressed()){
				 linearVector.x += torqueAcceleration*Time.deltaTime;
				}else if (InputManager.Instance.GetRightPressed()){
				 linearVector.x -= torqueAcceleration*Time.deltaTime;
				}
			
				
				// Gravity is added as one frame's displacement, not as accumulated speed, so
				// falling never speeds up.
				linearVector.y += Physics.gravity.y * Time.deltaTime;
			
			
				// Dividing by torqueAcceleration*deltaTime leaves the raw input, so a left key
				// gives 10/2*1 = 5 degrees of yaw and a right key gives -5.
				transform.localRotation = Quaternion.Euler(0f, maxrotor/2 * linearVector.x /(torqueAcceleration * Time.deltaTime), 0f);
				
				
				
				// apply calculated linear vector to plane
				controller.Move(linearVector);



			}else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
			{
				StopCarSound();
				// After this, Instance holds a destroyed object, which Unity's == treats as null.
				Destroy(this.gameObject);
			}
	}


	public void ApplyDamage()
	{
		CheckTime -= 5f;
	}
	
	public void AddClock()
	{
			
			CheckTime += 10f;
			
			if (CheckTime >30f){
			CheckTime = 30f;
			}
		
	}
	
	public void AddCoin()
	{	
			
			Coins +=1;
		
	}
	/// <summary>
	/// One zombie adds 25 coins, the same as 25 calls to AddCoin.
	/// </summary>
	public void AddZombie()
	{	
			
			Coins +=25;
		
	}
	
	
	public void PlayCarSound(){
		
	}
	
	public void StopCarSound(){
		
		
	}
}
