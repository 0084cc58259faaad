// Stand-in for the Unity player loop: what the host does around the scripts. It keeps the scene's
// objects, builds scenes through the program that plays Unity's part, and runs frames: Awake and
// Start for new behaviours, Update, Invoke timers, coroutines, then the end-of-frame destroys and
// scene switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	internal class Timer { public MonoBehaviour owner; public string method; public float due; }

	/// <summary>Seconds of real time one frame stands for.</summary>
	public const float FrameTime = 1f / 30f;
	public static readonly List<GameObject> Objects = new List<GameObject>();
	/// <summary>The scene names by build index.</summary>
	public static string[] BuildList = new string[0];
	/// <summary>Creates the named scene's objects with their inspector values.</summary>
	public static Action<string> BuildScene;
	public static string ActiveScene { get; private set; }

	internal static readonly List<Object> destroyQueue = new List<Object>();
	internal static readonly List<Timer> timers = new List<Timer>();
	internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
	internal static string pendingScene;
	internal static AsyncOperation loading;

	/// <summary>Starts the game afresh, as a new launch of the app: nothing is kept but the saved prefs.</summary>
	public static void Launch()
	{
		// The first scene's load then removes every object, kept ones too.
		Objects.ForEach(o => o.kept = false);
		destroyQueue.Clear();
		timers.Clear();
		coroutines.Clear();
		loading = null;
		Time.time = 0f;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		AppLovin.Reset();
		AudienceNetwork.AdView.Showing = null;
		pendingScene = BuildList[0];
		EndFrame();
	}

	/// <summary>Runs frames for the given seconds of real time.</summary>
	public static void Wait(float seconds)
	{
		for (float t = 0f; t < seconds - 0.0001f; t += FrameTime)
			RunFrame();
	}

	public static void RunFrame()
	{
		Time.deltaTime = FrameTime * Time.timeScale;
		Time.time += Time.deltaTime;
		WakeAll();
		foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
			if (!behaviour.destroyed && behaviour.gameObject.activeSelf)
				Call(behaviour, "Update");
		foreach (Timer timer in timers.Where(t => t.due <= Time.time).ToList())
		{
			timers.Remove(timer);
			if (!timer.owner.destroyed)
				Call(timer.owner, timer.method);
		}
		foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToList())
		{
			AsyncOperation waitingOn = routine.Value.Current as AsyncOperation;
			if (routine.Key.destroyed || ((waitingOn == null || waitingOn.isDone) && !routine.Value.MoveNext()))
				coroutines.Remove(routine);
		}
		if (loading != null)
		{
			// Progress stops at 0.9 until the frame that switches the scene, as Unity's does.
			if (loading.progress >= 0.9f)
			{
				pendingScene = loading.sceneName;
				loading.isDone = true;
				loading = null;
			}
			else
				loading.progress = Math.Min(0.9f, loading.progress + 0.45f);
		}
		EndFrame();
	}

	/// <summary>The end of a frame: destroys, then a scene switch, then the new behaviours wake.</summary>
	public static void EndFrame()
	{
		foreach (Object obj in destroyQueue.ToList())
		{
			MarkDestroyed(obj);
			if (obj is Component component)
				component.gameObject.components.Remove(component);
			else
				Objects.Remove((GameObject)obj);
		}
		destroyQueue.Clear();
		if (pendingScene != null)
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject obj in Objects.Where(o => !o.kept).ToList())
			{
				MarkDestroyed(obj);
				Objects.Remove(obj);
			}
			ActiveScene = scene;
			BuildScene(scene);
		}
		WakeAll();
	}

	/// <summary>Lets the object with the tag enter the trigger of each behaviour on target.</summary>
	public static void EnterTrigger(GameObject other, GameObject target)
	{
		Broadcast(target, "OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
		EndFrame();
	}

	/// <summary>Calls the named method on each behaviour of the object. False when none has it.</summary>
	internal static bool Broadcast(GameObject target, string methodName, params object[] args)
	{
		bool received = false;
		foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
			received |= Call(behaviour, methodName, args);
		return received;
	}

	/// <summary>Calls a method by name, private too, as Unity's messages do. False when there is none.</summary>
	public static bool Call(object target, string methodName, params object[] args)
	{
		MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null)
			return false;
		try
		{
			method.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	static IEnumerable<MonoBehaviour> Behaviours()
	{
		return Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
	}

	/// <summary>Awake for each new behaviour of an active object, then Start, before its first Update.</summary>
	static void WakeAll()
	{
		List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started && b.gameObject.activeSelf).ToList();
		foreach (MonoBehaviour behaviour in fresh.Where(b => !b.awoken))
		{
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}
		foreach (MonoBehaviour behaviour in fresh.Where(b => !b.destroyed))
		{
			behaviour.started = true;
			Call(behaviour, "Start");
		}
	}

	static void MarkDestroyed(Object obj)
	{
		obj.destroyed = true;
		if (obj is GameObject gameObject)
			gameObject.components.ForEach(c => c.destroyed = true);
	}
}
