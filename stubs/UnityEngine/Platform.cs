// Stand-ins for Unity's services that the game calls: Time, Input, Application, SystemLanguage, PlayerPrefs
// (kept in a file, written on each change), Debug (to standard output), Resources (text files beside the build),
// WWW (a real HTTP GET) and the Android Java bridge (a stand-in device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0;
			timeScale = 1f;
		}
	}

	public static class Input
	{
		internal static string keyUp;
		public static bool GetKeyUp(string name) => keyUp == name;
	}

	public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ru": return SystemLanguage.Russian;
					case "be": return SystemLanguage.Belarusian;
					case "uk": return SystemLanguage.Ukrainian;
					default: return SystemLanguage.English;
				}
			}
		}

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>PlayerPrefs in the file that the ZB_PLAYERPREFS setting names
	/// (by default playerprefs.txt in the user's local application data, folder ZombieBlast).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		internal static void Reload()
		{
			values.Clear();
			path = Environment.GetEnvironmentVariable("ZB_PLAYERPREFS");
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZombieBlast", "playerprefs.txt");
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3) values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
		}

		static void Set(string key, object value)
		{
			if (path == null) Reload();
			values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			if (path == null) Reload();
			return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value.Replace("\t", " ").Replace("\n", " "));
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, string.Empty);
		public static bool HasKey(string key)
		{
			if (path == null) Reload();
			return values.ContainsKey(key);
		}
	}

	/// <summary>Resources.Load of the game's text data: Resources/NAME.txt beside the build.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	/// <summary>A real HTTP GET in the background; through the proxy that the http_proxy setting names, if any.</summary>
	public class WWW
	{
		readonly Task request;
		public string url { get; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone => request.IsCompleted;

		public WWW(string url)
		{
			this.url = url;
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			request = Task.Run(async () =>
			{
				try
				{
					HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
					if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
					using HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
					using HttpResponseMessage response = await client.GetAsync(url);
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}
	}

	/// <summary>The Android Java bridge, answered by a stand-in device. Its package manager finds an app's launch
	/// intent only for the packages that the ZB_INSTALLED_APPS setting lists (comma separated).</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			object result = null;
			if (methodName == "getPackageManager")
				result = new AndroidJavaObject("android.content.pm.PackageManager");
			else if (methodName == "getLaunchIntentForPackage" && className == "android.content.pm.PackageManager")
			{
				string installed = Environment.GetEnvironmentVariable("ZB_INSTALLED_APPS") ?? string.Empty;
				if (installed.Split(',').Select(s => s.Trim()).Contains(args[0] as string)) result = new AndroidJavaObject("android.content.Intent");
			}
			return (T)result;
		}

		public T GetStatic<T>(string fieldName) => (T)(object)(fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
