// Stand-in for the game engine (see README.md): time, screen, input, stored preferences, levels,
// cameras, sound and the plain asset types. There is no device behind any of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
		internal static float frame;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		/// <summary>Set by the start: the key released for the next frame.</summary>
		public static KeyCode released;
		/// <summary>Set by the start: the device's tilt.</summary>
		public static Vector3 acceleration;

		public static bool GetKeyUp(KeyCode key) { return key == released; }
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.txt in the working folder, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values = Read();

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					string[] p = line.Split('\t');
					read[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
				}
			return read;
		}

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var kv in values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application
	{
		/// <summary>For the start: the levels of the build in order, each with the code that builds it.</summary>
		public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static string pending;
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = index >= 0 && index < levels.Count ? levels[index].name : "#" + index; }
	}

	/// <summary>Looks down its -z axis; the default projection is a 60 degree perspective.</summary>
	public class Camera : Component
	{
		public bool enabled = true;
		Matrix4x4? projection;

		public Matrix4x4 projectionMatrix
		{
			get
			{
				double f = 1 / Math.Tan(30 * Math.PI / 180), near = 0.3, far = 1000;
				return projection ?? Matrix4x4.FromRows(
					(float)(f * Screen.height / Screen.width), 0, 0, 0,
					0, (float)f, 0, 0,
					0, 0, (float)(-(far + near) / (far - near)), (float)(-2 * far * near / (far - near)),
					0, 0, -1, 0);
			}
			set { projection = value; }
		}

		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 x = r * new Vector3(1, 0, 0), y = r * new Vector3(0, 1, 0), z = r * new Vector3(0, 0, -1), p = transform.position;
				return Matrix4x4.FromRows(
					x.x, x.y, x.z, -Vector3.Dot(x, p),
					y.x, y.y, y.z, -Vector3.Dot(y, p),
					z.x, z.y, z.z, -Vector3.Dot(z, p),
					0, 0, 0, 1);
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		/// <summary>How many clips it was told to play; nothing is heard.</summary>
		public int played;

		public void PlayOneShot(AudioClip clip) { played++; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Texture : Object
	{
	}

	public class GUITexture : Component
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material;
	}
}
