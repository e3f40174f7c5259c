// Stand-in for the Unity engine's rendering, text, camera and sound components and their assets:
// only the members the game calls. Nothing is drawn; a sound played prints one line.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		internal Material Copy()
		{
			return (Material)MemberwiseClone();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private bool playing;
		private float playStartTime;

		// Playing lasts from Play until Stop or until the clip's length of game time has passed.
		public bool isPlaying { get { return playing && clip != null && Time.time - playStartTime < clip.length; } }

		public void Play()
		{
			playing = true;
			playStartTime = Time.time;
			Console.WriteLine("sound: " + (clip != null ? clip.name : gameObject.name));
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
