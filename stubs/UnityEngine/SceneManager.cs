// Stand-in for the Unity engine: the host's side, with the scenes in build order, frames, coroutines and contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal const float frameLength = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		internal static int current, pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static float now;
		static int frame;

		class Routine
		{
			public IEnumerator body;
			public float until;
			public int frame;
		}

		public static void Add(string name, Action build)
		{
			scenes.Add((name, build));
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameLength); i++)
				Frame();
		}

		/// <summary>
		/// This stub runs FixedUpdate exactly once per frame when timeScale is above 0, unlike
		/// Unity, which may run it zero or several times per frame.
		/// </summary>
		public static void Frame()
		{
			frame++;
			now += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.awoken && s.gameObject.activeInHierarchy))
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in scripts.Where(s => !s.started && Runs(s)))
			{
				script.started = true;
				Call(script, "Start");
			}
			if (Time.timeScale > 0)
				foreach (MonoBehaviour script in scripts.Where(s => s.started && Runs(s)))
					Call(script, "FixedUpdate");
			foreach (MonoBehaviour script in scripts.Where(s => s.started && Runs(s)))
				Call(script, "Update");
			foreach (Routine routine in routines.ToList())
				if (routine.frame < frame && now >= routine.until)
					Step(routine);
			if (pending >= 0)
			{
				current = pending;
				pending = -1;
				objects.Clear();
				routines.Clear();
				scenes[current].build();
			}
		}

		/// <summary>
		/// Here messages go to both objects only on request, whether or not they overlap or carry a
		/// Rigidbody, unlike Unity's physics, which raises them from actual contact.
		/// </summary>
		public static bool Contact(string message, GameObject a, GameObject b)
		{
			if (!a.activeInHierarchy || !b.activeInHierarchy || a.collider?.enabled != true || b.collider?.enabled != true)
				return false;
			bool hit = message == "OnCollisionEnter";
			a.Deliver(message, hit ? new Collision { gameObject = b } : b.collider);
			b.Deliver(message, hit ? new Collision { gameObject = a } : a.collider);
			return true;
		}

		static bool Runs(MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Call(MonoBehaviour script, string methodName)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, GameObject.anyMethod);
			if (method != null)
				Call(script, method, null);
		}

		internal static void Call(MonoBehaviour script, MethodInfo method, object[] arguments)
		{
			try
			{
				method.Invoke(script, arguments);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.InnerException ?? e);
			}
		}

		internal static void StartCoroutine(IEnumerator body)
		{
			Step(new Routine { body = body });
		}

		static void Step(Routine routine)
		{
			routines.Remove(routine);
			try
			{
				if (!routine.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				return;
			}
			routine.until = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routine.frame = frame;
			routines.Add(routine);
		}
	}
}
