using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game. It opens level 0 and runs typed commands,
/// one a line, each answered with what it printed.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Levels.Register();
		Application.LoadLevel(0);
		// The level loads at the end of the first frame; the second is the new level's own.
		Frames(2);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "frames":
				Frames(int.Parse(rest));
				return "";
			case "click":
				GUI.click = rest;
				Engine.Frame();
				string missed = GUI.click != null ? "no button '" + rest + "' was drawn" : "";
				GUI.click = null;
				return missed;
			case "key":
				Input.released = Enum.Parse<KeyCode>(rest);
				Engine.Frame();
				Input.released = KeyCode.None;
				return "";
			case "tilt":
				Input.acceleration = new Vector3(Number(rest), 0, 0);
				return "";
			case "move":
				string[] p = rest.Split(' ');
				string name = string.Join(" ", p.Take(p.Length - 3));
				GameObject g = GameObject.Find(name);
				if (!g)
					return "no object '" + name + "'";
				g.transform.position = new Vector3(Number(p[^3]), Number(p[^2]), Number(p[^1]));
				return "";
			case "load":
				if (int.TryParse(rest, out int index))
					Application.LoadLevel(index);
				else
					Application.LoadLevel(rest);
				Frames(2);
				return "";
			case "screen":
				return string.Join("\n", GUI.drawn);
			case "find":
				return string.Join("\n", GameObject.FindGameObjectsWithTag(rest).Select(o => o.name + " " + o.transform.position));
			case "inspect":
				return Inspect(rest);
			default:
				return "commands: frames N, click CAPTION, key Escape, tilt X, move NAME X Y Z, load LEVEL, screen, find TAG, inspect NAME";
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The object's position and rotation, the public fields of every component of it and its children, and each camera's projection.</summary>
	static string Inspect(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g)
			return "no object '" + name + "'";
		List<string> lines = new List<string> { g.name + " at " + g.transform.position + ", rotation " + g.transform.rotation.eulerAngles };
		foreach (Component c in g.GetComponentsInChildren(typeof(Component))) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.DeclaringType != typeof(Component))
					lines.Add(c.name + "." + c.GetType().Name + "." + f.Name + " = " + Show(f.GetValue(c)));
			if (c is Camera cam)
				for (int row = 0; row < 4; row++)
					lines.Add(c.name + ".Camera.projectionMatrix row " + row + " = " + string.Join(" ", Enumerable.Range(0, 4).Select(col => cam.projectionMatrix[row + 4 * col].ToString("F3", CultureInfo.InvariantCulture))));
		}
		return string.Join("\n", lines);
	}

	static string Show(object value)
	{
		if (value == null)
			return "null";
		if (value is UnityEngine.Object o)
			return o ? o.name : "null";
		if (value is Array a)
			return "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
	}
}
