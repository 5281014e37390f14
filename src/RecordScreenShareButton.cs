/*
 * Builds a share message from RecordScreen's static score and coins. On OnMouseTouch it reads the
 * Facebook and Twitter session state again and initializes both plugins once per instance.
 * Depending on buttonType, it then posts, opens a login when the session is not valid, or logs out
 * of both.
 */
using UnityEngine;

[System.Serializable]
public class RecordScreenShareButton : MonoBehaviour {
	public shareButtonType buttonType;
	
	public bool isfbSessionValid;
	public bool istwSessionValid;
	
	public string messageToPost;
	
	/// <summary>
	/// Permissions asked for when a Facebook post is tapped without a valid session.
	/// </summary>
	private string[] fbLogin = new string[] { "publish_stream", "email", "user_birthday" };
	
	public bool initializedNetworks;

	public string[] imageUrl;


	public virtual void Awake ()  {
		initializedNetworks = false;
		
		isfbSessionValid = FacebookAndroid.isSessionValid();
		istwSessionValid = TwitterAndroid.isLoggedIn();
		
		messageToPost = "I just Scored " + RecordScreen.totalScore  + " points and got " + RecordScreen.coins + " coins in phoenix Run Xmas Game for Android, get yours now!";
	}
	
	public virtual void CheckSession ()  {
		
	}
	
	public virtual void OnMouseTouch ()  {
		isfbSessionValid = FacebookAndroid.isSessionValid();
		istwSessionValid = TwitterAndroid.isLoggedIn();
		
		// Built again on each tap, so it carries the current static score.
		messageToPost = "I just Scored " + RecordScreen.totalScore  + " points and got " + RecordScreen.coins + " coins in phoenix Run Xmas Game for Android, get yours now!";
		
		  if( !initializedNetworks){
            FacebookAndroid.init( "YOUR_FACEBOOK_APP_ID" );
            TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
			initializedNetworks = true;
       }
		
		switch(buttonType){
			
			case shareButtonType.fbpost:
				if(isfbSessionValid){ 
					// The image comes from SubmitOnlineScore.league, which is 5 until a rank comes
					// in, so imageUrl must have an entry at that index.
					FacebookAndroid.showPostMessageDialogWithOptions("http://scores.example/top-scores", "Phoenix Run", imageUrl[SubmitOnlineScore.league], messageToPost );
				}else{
					// Session state is read on every tap, so after logging in the next tap posts.
					FacebookAndroid.loginWithRequestedPermissions( fbLogin );
				}
				break;
			case shareButtonType.twpost:
				if(istwSessionValid){   
					TwitterAndroid.postUpdate(messageToPost);
				}else{
					TwitterAndroid.showLoginDialog();
				}
				break;
			case shareButtonType.logout:
				TwitterAndroid.logout();
				FacebookAndroid.logout();
				break;
		}
	}
	
	
	
	
	public virtual void Main ()  {}
}
