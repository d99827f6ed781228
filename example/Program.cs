using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// The start: does the engine's part. It loads the first scene, then plays the commands read from
/// standard input, one a line, and prints what the game shows.
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Contains("--pad"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Host.Execute(line));
		Engine.Quit();
	}
}

public static class Host
{
	const float FrameSeconds = 0.02f;

	/// A fresh engine with the scenes registered and the first scene loaded.
	public static void Start(bool pad)
	{
		Engine.Reset();
		Scenes.Register(pad);
		Engine.LoadLevel("00");
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(FrameSeconds);
	}

	/// The first active object of that name with an enabled collider.
	static GameObject Target(string name)
	{
		return Engine.Objects.FirstOrDefault(o => o.active && o.name == name && o.collider && o.collider.enabled);
	}

	/// Runs one command line and returns what it prints.
	public static string Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		string arg = words.Length > 1 ? words[1] : null;
		int count;
		int.TryParse(words.Length > 2 ? words[2] : "1", out count);
		switch (words[0])
		{
			case "frames":
				Frames(int.Parse(arg));
				return "";
			case "tap":
				GameObject button = Target(arg);
				if (button == null)
					return "no " + arg + "\n";
				Input.mousePosition = GameObject.Find("PhysicsCam").camera.WorldToScreenPoint(button.transform.position);
				Hold(() => Input.SetKey(KeyCode.Mouse0, true), 1, () => Input.SetKey(KeyCode.Mouse0, false));
				return "";
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
				Hold(() => Input.SetKey(key, true), count, () => Input.SetKey(key, false));
				return "";
			case "touch":
				float[] xs = arg == "left" ? new[] { 0.25f } : arg == "right" ? new[] { 0.75f } : new[] { 0.25f, 0.75f };
				Hold(() => Input.touches = Touches(xs, TouchPhase.Stationary), count, () => Input.touches = Touches(xs, TouchPhase.Ended));
				Hold(() => { }, 1, () => Input.touches = new Touch[0]);
				return "";
			case "tilt":
				Hold(() => Input.acceleration = new Vector3(0, float.Parse(arg), 0), count, () => Input.acceleration = Vector3.zero);
				return "";
			case "axis":
				Hold(() => Input.axes["Horizontal"] = float.Parse(arg), count, () => Input.axes.Remove("Horizontal"));
				return "";
			case "hit":
				return Hit(arg, words.Length > 2 ? words[2] : "Torso");
			case "show":
				return arg == null ? string.Join("", GUI.drawn.Select(d => d + "\n")) : Show(string.Join(" ", words.Skip(1)));
			default:
				return "unknown command: " + words[0] + "\n";
		}
	}

	static void Hold(Action press, int frames, Action release)
	{
		press();
		Frames(frames);
		release();
	}

	static Touch[] Touches(float[] xs, TouchPhase phase)
	{
		return xs.Select(x => new Touch { position = new Vector2(Screen.width * x, Screen.height / 2), phase = phase }).ToArray();
	}

	/// BY touches NAME: trigger messages to both if NAME is a trigger, else collision messages
	/// with the impact of BY's velocity; then one frame.
	static string Hit(string name, string by)
	{
		GameObject target = Target(name), other = Target(by);
		if (target == null || other == null)
			return "no " + (target == null ? name : by) + "\n";
		if (target.collider.isTrigger)
		{
			Engine.SendMessage(target, "OnTriggerEnter", other.collider);
			Engine.SendMessage(other, "OnTriggerEnter", target.collider);
		}
		else
		{
			Vector3 impact = other.rigidbody ? other.rigidbody.velocity * other.rigidbody.mass : Vector3.zero;
			ContactPoint[] contact = { new ContactPoint { point = other.transform.position } };
			Engine.SendMessage(target, "OnCollisionEnter", new Collision { collider = other.collider, impactForceSum = impact, contacts = contact });
			Engine.SendMessage(other, "OnCollisionEnter", new Collision { collider = target.collider, impactForceSum = impact, contacts = contact });
		}
		Frames(1);
		return "";
	}

	/// The object's active flag, position and its components' public fields.
	static string Show(string name)
	{
		GameObject o = Engine.Objects.FirstOrDefault(g => g.name == name);
		if (o == null)
			return "no " + name + "\n";
		StringBuilder text = new StringBuilder(name + " active=" + o.active + " position=" + o.transform.position + "\n");
		foreach (Component c in o.GetComponents<Component>())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				text.Append("  " + c.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(c)) + "\n");
		return text.ToString();
	}

	static string Format(object value)
	{
		if (value is string || !(value is IEnumerable))
			return value is UnityEngine.Object ? ((UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null") : "" + value;
		return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
	}
}
