// Stand-in for Unity's audio, camera and value types that the game calls. It is not Unity: nothing
// is heard or drawn; a source plays a clip for the clip's length as the frames pass.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1;
		public float volume = 1;
		public float spatialBlend;

		float clipLeft;
		readonly Dictionary<AudioClip, float> oneShots = new Dictionary<AudioClip, float>();

		public bool isPlaying { get { return clipLeft > 0 || oneShots.Count > 0; } }

		// What the source plays now, for the host to show.
		public IEnumerable<AudioClip> playing { get { return (clipLeft > 0 ? new[] { clip } : new AudioClip[0]).Concat(oneShots.Keys); } }

		public void Play() { clipLeft = clip ? clip.length : 0; }
		public void Stop() { clipLeft = 0; }
		public void PlayOneShot(AudioClip shot) { oneShots[shot] = shot.length; }

		void Update()
		{
			if (!loop)
				clipLeft -= Time.deltaTime;
			foreach (AudioClip shot in oneShots.Keys.ToArray())
				if ((oneShots[shot] -= Time.deltaTime) <= 0)
					oneShots.Remove(shot);
		}
	}

	public class Camera : Component
	{
		public static Camera main { get; private set; }
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public Camera()
		{
			if (main == null)
				main = this;
		}

		// Orthographic: the camera's position is the middle of its rect, orthographicSize units half its height.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float height = rect.height * Screen.height;
			float pixelsPerUnit = height / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3((rect.x + rect.width / 2) * Screen.width + (p.x - c.x) * pixelsPerUnit, rect.y * Screen.height + height / 2 + (p.y - c.y) * pixelsPerUnit, p.z - c.z);
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Vector3(float x, float y, float z);

	public record struct Color(float r, float g, float b, float a)
	{
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color gray = new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public class Sprite : Object { }

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}
}
