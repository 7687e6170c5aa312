// Stand-in for the Unity engine: the host's loop (Application.Run), time, input and screen from
// standard input, resources from the Resources folder beside the program, physics and logging.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public enum KeyCode { None, Minus, Equals }

	public static class Application
	{
		static bool bQuit;
		public static void Quit() { bQuit = true; }

		// The host's frame loop, about 60 frames a second, until Quit.
		public static void Run()
		{
			Input.Listen();
			while( !bQuit )
			{
				RunFrame();
				Thread.Sleep(15);
			}
			Engine.Quit();
		}

		public static void RunFrame()
		{
			Time.Tick();
			Input.Read();
			Engine.Frame();
			Screen.Apply();
			if( Input.bScreen )
				Screen.Print();
		}
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }

		internal static void Tick()
		{
			float now = (float)watch.Elapsed.TotalSeconds;
			deltaTime = now - time;
			time = now;
		}
	}

	public static class Input
	{
		static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		static bool bMouseUp;
		static KeyCode keyUp;
		internal static bool bScreen;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && bMouseUp; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }

		internal static void Listen()
		{
			new Thread(() => { string s; while( (s = Console.ReadLine()) != null ) lines.Enqueue(s); }) { IsBackground = true }.Start();
		}

		// One line a frame: `click X Y`, `key NAME`, or `screen` (printed at the frame's end).
		internal static void Read()
		{
			bMouseUp = bScreen = false;
			keyUp = KeyCode.None;
			if( !lines.TryDequeue(out string line) )
				return;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if( w.Length == 3 && w[0] == "click" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y) )
			{
				mousePosition = new Vector3(x, y, 0);
				bMouseUp = true;
			}
			else if( w.Length == 2 && w[0] == "key" )
				Enum.TryParse(w[1], out keyUp);
			bScreen = line.Trim() == "screen";
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		// As in the engine, a new resolution takes effect when the frame is finished.
		static int nWidth = width, nHeight = height;
		public static void SetResolution(int w, int h, bool fullscreen) { nWidth = w; nHeight = h; }
		internal static void Apply() { width = nWidth; height = nHeight; }

		// A line for each thing shown, then an empty line.
		internal static void Print()
		{
			// A GUI element shows through an enabled GUILayer whose camera's culling mask has its layer.
			List<Camera> cameras = Engine.components.Where(c => c is GUILayer l && l.enabled && l.gameObject.activeInHierarchy).Select(c => c.camera).ToList();
			foreach( Component c in Engine.components.ToArray() )
			{
				if( !c.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabled) || (c is GUIElement && !cameras.Any(a => (a.cullingMask & 1 << c.gameObject.layer) != 0)) )
					continue;
				string s = c is GUIText t ? t.text.Replace("\0", "") : c is GUITexture x ? x.texture?.name : c is Renderer r ? r.material.color.ToString() : c is TextMesh m ? m.text : c is Camera a ? "field of view " + a.fieldOfView : null;
				if( s != null )
					Console.WriteLine(c.gameObject.name + " " + c.GetType().Name + ": " + s);
			}
			Console.WriteLine();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void IncreaseLevel() { level = Math.Min(level + 1, 5); }
		public static void DecreaseLevel() { level = Math.Max(level - 1, 0); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// `<path>.prefab` is a prefab, a component type name a line; any other `<path>.*` a texture.
		public static Object Load(string path)
		{
			if( loaded.TryGetValue(path, out Object o) )
				return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file), name = Path.GetFileName(file);
			if( File.Exists(file + ".prefab") )
			{
				List<Type> types = File.ReadAllLines(file + ".prefab").Where(s => s.Trim() != "").Select(s => AppDomain.CurrentDomain.GetAssemblies()
					.SelectMany(a => a.GetTypes()).First(t => t.Name == s.Trim() && typeof(Component).IsAssignableFrom(t))).ToList();
				o = new GameObject(name, types);
			}
			else if( Directory.Exists(dir) && Directory.GetFiles(dir, name + ".*").Length > 0 )
				o = new Texture { name = name };
			return loaded[path] = o;
		}
	}

	public static class Physics
	{
		// The nearest active box collider that the ray enters within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = distance };
			foreach( Component c in Engine.components.ToArray() )
			{
				if( !(c is BoxCollider box) || !box.gameObject.activeInHierarchy )
					continue;
				Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center;
				Vector3 d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
				float tMin = 0, tMax = distance;
				for( int i = 0; i < 3; i++ )
				{
					float h = box.size[i] / 2;
					if( Math.Abs(d[i]) < 1e-6f )
					{
						if( Math.Abs(o[i]) > h )
							tMax = -1;
						continue;
					}
					float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
					tMin = Math.Max(tMin, Math.Min(t1, t2));
					tMax = Math.Min(tMax, Math.Max(t1, t2));
				}
				if( tMin <= tMax && tMin < hitInfo.distance )
					hitInfo = new RaycastHit { collider = box, distance = tMin };
			}
			return hitInfo.collider != null;
		}
	}
}
