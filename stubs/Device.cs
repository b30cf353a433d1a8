// Stand-ins for the device bridges Unity gives the scripts: AndroidJavaClass/Object and Handheld
// (record and print what was asked of the phone), iPhoneSettings (a value the host sets), WWW
// (reads file:// addresses for real) and Ping (pings the host named by Ping.host, this machine by
// default, never the address the code names).
using System;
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

	public class AndroidJavaObject
	{
		protected readonly string m_name;
		public AndroidJavaObject(string className, params object[] args) { m_name = className; }
		public void CallStatic(string methodName, params object[] args) { Record(m_name + "." + methodName, args); }
		public T GetStatic<T>(string fieldName)
		{
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(m_name + "." + fieldName) : default(T);
		}
		static void Record(string method, object[] args)
		{
			Host.Trace("android " + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).m_name : Convert.ToString(a)).ToArray()) + ")");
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
