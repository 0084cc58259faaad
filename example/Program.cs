using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part from a terminal. Builds the scenes, runs frames and reads commands.
/// </summary>
public static class Program
{
	const string Help = "Commands: press Component.Method [argument], enter <tag> <object>, wait <seconds>, show, quit";

	public static void Main(string[] args)
	{
		MediationType mediation = MediationType.Priority;
		if (args.Length > 0 && !Enum.TryParse(args[0], true, out mediation))
			Console.WriteLine("Unknown mediation " + args[0] + "; using Priority");
		GameScenes.Launch(mediation, "save");
		Console.WriteLine("Scene: " + Host.ActiveScene + ". " + Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string scene = Host.ActiveScene;
			float seconds;
			switch (words[0])
			{
				case "press": Press(rest); break;
				case "enter": Enter(rest); break;
				case "wait":
					if (float.TryParse(rest, out seconds))
						Host.Wait(seconds);
					else
						Console.WriteLine("wait takes seconds, as in: wait 2");
					break;
				case "show": Show(); break;
				case "quit": return;
				default: Console.WriteLine("Unknown command " + words[0] + ". " + Help); break;
			}
			if (Host.ActiveScene != scene)
				Console.WriteLine("Scene: " + Host.ActiveScene);
		}
	}

	/// <summary>
	/// What a button does: calls Component.Method on the loaded scene, or a static method of that
	/// class, with the argument; the last parameter takes the rest of the line.
	/// </summary>
	public static void Press(string command)
	{
		string[] words = command.Split(' ', 2);
		int dot = words[0].LastIndexOf('.');
		Type type = dot > 0 ? typeof(ConsoliAds).Assembly.GetType(words[0].Substring(0, dot)) : null;
		MethodInfo method = type == null ? null : type.GetMethod(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
		if (method == null)
		{
			Console.WriteLine("No such Component.Method: " + words[0]);
			return;
		}
		object target = method.IsStatic ? null : Host.Objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType() == type);
		if (!method.IsStatic && target == null)
		{
			Console.WriteLine("No " + type.Name + " in the scene");
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		string[] texts = words.Length > 1 ? words[1].Split(' ', Math.Max(parameters.Length, 1)) : new string[0];
		if (texts.Length != parameters.Length)
		{
			Console.WriteLine(words[0] + " takes " + parameters.Length + " argument(s)");
			return;
		}
		try
		{
			object[] values = parameters.Select((p, i) => Convert.ChangeType(texts[i], p.ParameterType)).ToArray();
			object result = method.Invoke(target, values);
			if (method.ReturnType != typeof(void))
				Console.WriteLine(result);
		}
		catch (Exception e)
		{
			// As in Unity, an exception in a button's handler is logged and the game goes on.
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
		Host.EndFrame();
	}

	/// <summary>
	/// Lets an active object with the tag enter the named object's trigger.
	/// </summary>
	public static void Enter(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject other = words.Length == 2 ? Host.Objects.FirstOrDefault(o => o.activeSelf && o.CompareTag(words[0])) : null;
		GameObject target = words.Length == 2 ? Host.Objects.FirstOrDefault(o => o.name == words[1]) : null;
		if (other == null || target == null)
			Console.WriteLine("enter takes the tag of an active object and an object's name, as in: enter StarPowerUp Player");
		else
			Host.EnterTrigger(other, target);
	}

	/// <summary>
	/// Prints each object with its state, position and rotation, and its components' public values.
	/// </summary>
	public static void Show()
	{
		foreach (GameObject obj in Host.Objects)
		{
			Console.WriteLine(obj.name + (obj.activeSelf ? " [active]" : " [inactive]") + " position " + obj.transform.position + " rotation " + obj.transform.eulerAngles);
			foreach (Component component in obj.components)
			{
				var values = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
					.Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(float) || f.FieldType == typeof(bool) || f.FieldType == typeof(string))
					.Where(f => f.Name != "name")
					.Select(f => f.Name + "=" + f.GetValue(component)).ToList();
				Image image = component as Image;
				if (image != null)
					values.Add("alpha=" + image.color.a);
				Console.WriteLine("  " + component.GetType().Name + (values.Count > 0 ? ": " + string.Join(", ", values) : ""));
			}
		}
	}
}
