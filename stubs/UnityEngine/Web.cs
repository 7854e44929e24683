// Stand-in for Unity's WWW download, which here downloads for real (http and https through
// HttpClient, file addresses from disk), and for the Android Java bridge (AndroidJavaClass,
// AndroidJavaObject) of the device, which keeps what is called on it and prints the intent an
// activity is asked to start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		/// <summary>A setting: an address starting with a key is fetched from its value instead (the portal's server is replaced by a folder).</summary>
		public static readonly Dictionary<string, string> Rewrites = new Dictionary<string, string>();

		readonly Task<byte[]> m_task;
		Texture2D m_texture;

		public WWW(string url)
		{
			foreach (var r in Rewrites)
				if (url.StartsWith(r.Key, StringComparison.Ordinal)) url = r.Value + url.Substring(r.Key.Length);
			m_task = url.StartsWith("file://", StringComparison.Ordinal) ? ReadFile(url) : s_http.GetByteArrayAsync(url);
		}

		/// <summary>A file on this machine is read at once, so that runs over the portal's replacement are repeatable.</summary>
		static Task<byte[]> ReadFile(string url)
		{
			try { return Task.FromResult(File.ReadAllBytes(new Uri(url).LocalPath)); }
			catch (Exception e) { return Task.FromException<byte[]>(e); }
		}

		public bool isDone { get { return m_task.IsCompleted; } }
		public string error { get { return m_task.IsFaulted ? m_task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return m_texture ?? (m_texture = Texture2D.FromPNG(bytes)); } }
	}

	public class AndroidJavaObject
	{
		readonly string m_className;
		readonly Dictionary<string, object> m_extras = new Dictionary<string, object>();
		string m_action, m_type;

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "startActivity") Engine.Print("android: startActivity " + args.FirstOrDefault());
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "setAction") m_action = (string)args[0];
			else if (methodName == "setType") m_type = (string)args[0];
			else if (methodName == "putExtra") m_extras[(string)args[0]] = args[1];
			return (T)(object)this;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(m_className + "." + fieldName);
			return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName == "createChooser") return (T)(object)new AndroidJavaObject("chooser(" + args[1] + ")") { m_inner = args[0] };
			return (T)(object)new AndroidJavaObject(m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		object m_inner;

		public override string ToString()
		{
			if (m_inner != null) return m_className + " of " + m_inner;
			if (m_action == null) return m_className;
			return "intent action=" + m_action + " type=" + m_type + string.Concat(m_extras.Select(e => " " + e.Key + "=\"" + e.Value + "\""));
		}
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
