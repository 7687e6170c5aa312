// Stand-in for the Unity engine: the built-in components. Nothing is drawn or heard: `screen` on
// standard input lists what is shown, and a clip that starts playing is printed.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUILayer : Behaviour { }

	public class GUIElement : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		// The screen rectangle, in pixels: the position and scale in screen fractions, plus the inset.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			Rect r = new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;
		public int cullingMask = -1;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float fTan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float x = ((position.x - rect.x * Screen.width) / w * 2 - 1) * fTan * w / h;
			float y = ((position.y - rect.y * Screen.height) / h * 2 - 1) * fTan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Unity has no public AudioClip constructor; this clip is just a name.
		/// </summary>
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip c)
		{
			Console.WriteLine(gameObject.name + " AudioSource: plays " + (c == null ? "nothing" : c.name) + (AudioListener.volume == 0 ? " (muted)" : ""));
		}

		/// <summary>
		/// Stop does nothing here, as nothing keeps playing; Unity's stops the source's clip.
		/// </summary>
		public void Stop() { }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets isPlaying, which stays true until Stop, unlike Unity, where it ends with
		/// the clip.
		/// </summary>
		public bool Play() { return isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
