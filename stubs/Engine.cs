// Stand-in for the game engine (see README.md): the scene, the frame loop and the messages it
// sends to scripts. The start runs frames through Engine.Frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static HashSet<Component> started = new HashSet<Component>();
		static List<Component> waking;
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Message(Type type, string name)
		{
			if (!messages.TryGetValue((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
				messages[(type, name)] = m;
			}
			return m;
		}

		/// <summary>As the engine does, an error in one script is reported and the frame goes on.</summary>
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(c.GetType().Name + "." + m.Name + " on " + c.name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		/// <summary>Calls the message on the component if it has one, the argument converted to its parameter.</summary>
		internal static void Send(Component c, string name, object arg = null)
		{
			MethodInfo m = Message(c.GetType(), name);
			if (m == null)
				return;
			ParameterInfo[] p = m.GetParameters();
			Call(c, m, p.Length == 0 ? null : new[] { p[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p[0].ParameterType) });
		}

		internal static void Awake(Component c)
		{
			if (waking != null)
				waking.Add(c);
			else {
				Send(c, "Awake");
				Send(c, "Main");
			}
		}

		internal static List<T> Active<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t && !c.destroyed)
							found.Add(t);
			return found;
		}

		/// <summary>One frame of 1/60 s times Time.timeScale.</summary>
		public static void Frame()
		{
			// Each frame counts exactly 1/60 s scaled by Time.timeScale. Unity's frame time
			// instead follows the real clock.
			Time.frame = Time.timeScale / 60;
			Time.time += Time.frame;
			List<Component> live = Active<Component>();
			foreach (Component c in live)
				if (started.Add(c))
					Send(c, "Start");
			foreach (Component c in live)
				Send(c, "Update");
			// Physics steps once per frame, after Update, using the whole frame's time. Unity runs
			// physics at its fixed timestep before Update, as many times as the elapsed time
			// needs.
			if (Time.frame > 0)
				Physics.Step(Time.frame);
			foreach (Camera cam in Active<Camera>())
				if (cam.enabled)
					foreach (Component c in cam.gameObject.components.ToArray())
						Send(c, "OnPreCull");
			GUI.Begin();
			foreach (Component c in Active<Component>())
				Send(c, "OnGUI");
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time) {
					destroys.Remove(d);
					Remove(d.obj);
				}
			if (Application.pending != null)
				Load();
		}

		static void Remove(Object obj)
		{
			GameObject g = (GameObject)obj;
			if (g.transform.parent)
				g.transform.parent.children.Remove(g.transform);
			foreach (GameObject h in g.Hierarchy()) {
				h.destroyed = true;
				foreach (Component part in h.components) {
					part.destroyed = true;
					started.Remove(part);
				}
				scene.Remove(h);
			}
		}

		static void Load()
		{
			string level = Application.pending;
			Application.pending = null;
			int index = Application.levels.FindIndex(l => l.name == level);
			if (index < 0) {
				Console.Error.WriteLine("Level '" + level + "' is not in the build");
				return;
			}
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && !g.transform.parent)
					Remove(g);
			destroys.Clear();
			started.Clear();
			Application.loadedLevel = index;
			waking = new List<Component>();
			Application.levels[index].build();
			List<Component> woken = waking;
			waking = null;
			// Components of inactive objects are woken here too. Unity holds back Awake until
			// their object is activated.
			foreach (Component c in woken)
				if (c.gameObject.inScene)
					Awake(c);
			foreach (Component c in Active<Component>())
				Send(c, "OnLevelWasLoaded", index);
		}
	}
}
