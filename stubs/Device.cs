// Stand-ins for the device bridges Unity gives the scripts: AndroidJavaClass/Object and Handheld
// (record and print what was asked of the phone), iPhoneSettings (a value the host sets), WWW
// (reads file:// addresses for real) and Ping (pings the host named by Ping.host, this machine by
// default, never the address the code names); and the phone's side of com.rr.plugins.MainActivity,
// the messages it sends the scripts by UnitySendMessage.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Host.Trace("movie " + path);
			return true;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_name;
		public AndroidJavaObject(string className, params object[] args) { m_name = className; }
		public void CallStatic(string methodName, params object[] args) { Record(m_name + "." + methodName, args); }
		/// <summary>Releases the Java reference; the stand-in holds none.</summary>
		public void Dispose() { }
		public T GetStatic<T>(string fieldName)
		{
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(m_name + "." + fieldName) : default(T);
		}
		static void Record(string method, object[] args)
		{
			Host.Trace("android " + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).m_name : Convert.ToString(a)).ToArray()) + ")");
		}
	}

	/// <summary>The Android activity's side: Count when the app goes to the background, ResumeScene when it comes back, AudioStart and RecLanguage (the device's language code) once a scene has loaded.</summary>
	static class MainActivity
	{
		internal static void Pause(bool paused) { Send(paused ? "Count" : "ResumeScene", null); }
		internal static void SceneLoaded()
		{
			Send("AudioStart", null);
			CultureInfo lang = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.EnglishName.StartsWith(Application.systemLanguage.ToString()))
				.OrderBy(c => c.EnglishName.Length).FirstOrDefault();
			Send("RecLanguage", lang == null ? "" : lang.TwoLetterISOLanguageName);
		}
		/// <summary>As UnitySendMessage to each active object whose scripts have the method.</summary>
		static void Send(string method, object arg)
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.activeInHierarchy && go.m_components.OfType<MonoBehaviour>().Any(mb => Host.Method(mb.GetType(), method) != null))
					go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWW : YieldInstruction
	{
		public readonly string url;
		public byte[] bytes;
		public string error;
		public bool isDone { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (!url.StartsWith("file://")) throw new IOException("no network here");
				bytes = File.ReadAllBytes(new Uri(url).LocalPath);
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public class Ping
	{
		/// <summary>Setting: the machine every Ping reaches, whatever address the code names.</summary>
		public static string host = "127.0.0.1";
		volatile bool m_done;
		public Ping(string address)
		{
			System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping();
			p.PingCompleted += (s, e) => m_done = e.Error == null && e.Reply != null && e.Reply.Status == System.Net.NetworkInformation.IPStatus.Success;
			try { p.SendAsync(host, 1000, null); } catch (Exception) { }
		}
		public bool isDone { get { return m_done; } }
	}
}
