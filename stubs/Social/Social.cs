// Stand-ins for the Facebook and Twitter sign-in and share plug-ins for Android: they keep the
// session state, log in at once, and print what would be posted.
using UnityEngine;

public static class FacebookAndroid
{
	static bool initialized, session;

	public static void init(string appId) { initialized = true; }
	public static bool isSessionValid() { return session; }

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		session = initialized;
		Engine.Print("Facebook: " + (session ? "logged in, asking " + string.Join(", ", permissions) : "not initialised"));
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Engine.Print("Facebook post: " + caption + " [" + linkName + " " + link + " " + linkToImage + "]");
	}

	public static void logout()
	{
		session = false;
		Engine.Print("Facebook: logged out");
	}
}

public static class TwitterAndroid
{
	static bool initialized, session;

	public static void init(string consumerKey, string consumerSecret) { initialized = true; }
	public static bool isLoggedIn() { return session; }

	public static void showLoginDialog()
	{
		session = initialized;
		Engine.Print("Twitter: " + (session ? "logged in" : "not initialised"));
	}

	public static void postUpdate(string status) { Engine.Print("Twitter post: " + status); }

	public static void logout()
	{
		session = false;
		Engine.Print("Twitter: logged out");
	}
}
