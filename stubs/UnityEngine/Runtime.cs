// Stand-in for Unity's runtime services: time, input from one pointer, the screen, the
// application and its scenes, PlayerPrefs kept in a file, the log, waits, and WWW over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, smoothDeltaTime;
		public static float timeScale = 1;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		// A frame lasts 1/30 s, as on a phone. GameManager asks for 60, but at exactly 1/60 s
		// the 0.1 s checks fall every 6th frame and always meet the same phase of the ground.
		internal static void Advance()
		{
			deltaTime = smoothDeltaTime = timeScale / 30f;
			time += deltaTime;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// A desktop build: the host's pointer is mouse button 0, and there are no touches.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool held, wentDown, wentUp;
		internal static string typed = "";
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static float GetAxis(string axis) { return axis == "Fire1" && held ? 1 : 0; }
		public static float GetAxisRaw(string axis) { return GetAxis(axis); }

		// For the host: the pointer goes down at a screen pixel, or up, or text is typed.
		public static void Down(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			held = wentDown = true;
		}

		public static void Up()
		{
			held = false;
			wentUp = true;
		}

		public static void Type(string text) { typed += text; }

		internal static void EndFrame() { wentDown = wentUp = false; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { Engine.nextScene = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return Engine.nextLoad = new AsyncOperation();
		}

		public static void OpenURL(string url) { Engine.Print("Open " + url); }
	}

	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "game.prefs";
		static Dictionary<string, string> values;

		// The file the preferences are kept in; a test sets its own.
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values()
		{
			if (values == null)
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			return values;
		}

		static string Get(string key) { string v; return Values().TryGetValue(key, out v) ? v : null; }

		static void Set(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key, int defaultValue) { return Get(key) == null ? defaultValue : int.Parse(Get(key)); }
		public static float GetFloat(string key, float defaultValue) { return Get(key) == null ? defaultValue : float.Parse(Get(key), System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	// A real HTTP GET, or a form POST when a form is given.
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task request;
		public string text = "";
		public string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			request = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}

		// The frame that waits for it waits until the answer is in.
		public bool isDone { get { request.Wait(); return true; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
