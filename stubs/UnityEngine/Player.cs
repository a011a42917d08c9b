// Stand-in for the Unity player (not Unity's code): the host's side, which runs frames of simulated
// time, presses keys, and notes what the game asked of the device.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		private class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public int ReadyFrame;
			public double WakeTime;
		}

		private static readonly List<Routine> sRoutines = new List<Routine>();
		private static readonly HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
		private static double sTime;
		private static int sFrame;

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }

		/// <summary>The last URL the game asked the device to open.</summary>
		public static string OpenedUrl { get; internal set; }

		/// <summary>The key reads as down for the next frame only.</summary>
		public static void PressKey(KeyCode key)
		{
			sPressed.Add(key);
		}

		/// <summary>
		/// One frame: time moves on by deltaTime, Start runs for behaviours not yet started, then
		/// Update for all, then the coroutines that are due.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Input.sDown.UnionWith(sPressed);
			sPressed.Clear();
			sFrame++;
			sTime += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)sTime;

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.sScene.ToArray())
			{
				foreach (Component component in gameObject.mComponents)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.mStarted && IsLive(behaviour))
				{
					behaviour.mStarted = true;
					behaviour.Call("Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.mStarted && IsLive(behaviour))
				{
					behaviour.Call("Update", null);
				}
			}
			foreach (Routine routine in sRoutines.ToArray())
			{
				// As in Unity, a routine stops with its GameObject.
				if (!routine.Owner.gameObject.activeSelf)
				{
					sRoutines.Remove(routine);
				}
				else if (sFrame >= routine.ReadyFrame && sTime >= routine.WakeTime)
				{
					sRoutines.Remove(routine);
					Step(routine);
				}
			}
			Input.sDown.Clear();
		}

		/// <summary>Empties the scene and starts time again, as a new launch does.</summary>
		public static void Reset()
		{
			GameObject.sScene.Clear();
			sRoutines.Clear();
			sPressed.Clear();
			sTime = 0;
			sFrame = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			HasQuit = false;
			OpenedUrl = null;
			SceneManager.sActiveScene = string.Empty;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Step(new Routine { Owner = owner, Body = body });
		}

		private static void Step(Routine routine)
		{
			if (routine.Body.MoveNext())
			{
				WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
				routine.ReadyFrame = sFrame + 1;
				routine.WakeTime = sTime + (wait == null ? 0f : wait.mSeconds);
				sRoutines.Add(routine);
			}
		}

		private static bool IsLive(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeSelf;
		}
	}
}
