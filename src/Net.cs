using UnityEngine;

//Script for net animation
public class Net : MonoBehaviour {
	public Animator net;									//Animation

//	Use this for initialization
	void Start () {
		// Ball.OnStateChange is static, so this must be removed in OnDisable or the handler stays
		// after the scene is gone.
		Ball.OnStateChange += OnBallStateChange;			//subscribing
	}

	void OnDisable(){
		Ball.OnStateChange -= OnBallStateChange;			//unsubscribing
	}

	//Notification about Ball state
	public void OnBallStateChange(Ball.ballStates newState){
		//Play animation if ball is scored
		if(newState == Ball.ballStates.scored){
			net.SetTrigger("Scored");
		}
	}

}
