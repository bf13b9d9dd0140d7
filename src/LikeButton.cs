/*
 * Opens the app's store listing URL on Android; other platforms do nothing.
 */
using UnityEngine;

public class LikeButton : MonoBehaviour {

	public void GoToStore (){
		if(Application.platform == RuntimePlatform.Android){//android
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.basketballhit");
		}
	}
}
