// Stand-in for the engine's player loop; no Unity API. The start and the tests register the scenes
// with it and run the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static int levelToLoad = -1;

		private static List<Action> scenes = new List<Action>();
		private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>
		/// Drops every object and the engine's state, then takes the scenes in build order; a scene's
		/// name is its method's name.
		/// </summary>
		public static void Reset(params Action[] buildScenes)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			toDestroy.Clear();
			loading.Clear();
			nextFrame.Clear();
			touching.Clear();
			levelToLoad = -1;
			quit = false;
			scenes = buildScenes.ToList();
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Social.Active = null;
		}

		internal static int SceneIndex(string name)
		{
			return scenes.FindIndex(scene => scene.Method.Name == name);
		}

		/// <summary>Runs one frame that lasts the given seconds of real time.</summary>
		public static void Frame(float seconds)
		{
			Time.Advance(seconds);

			Action[] actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action action in actions)
				action();

			foreach (MonoBehaviour behaviour in Running<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				IEnumerator routine = Call(behaviour, "Start", null) as IEnumerator;
				if (routine != null)
					behaviour.StartCoroutine(routine);
			}

			foreach (Behaviour behaviour in Running<Behaviour>())
				if (!(behaviour is MonoBehaviour) || ((MonoBehaviour)behaviour).started)
					Call(behaviour, "Update", null);

			foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
				foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
					if (behaviour.coroutines.Contains(coroutine) && coroutine.frame != Time.frameCount)
						coroutine.Step(behaviour);

			foreach (Behaviour behaviour in Running<Behaviour>())
				Call(behaviour, "LateUpdate", null);

			// Triggers are checked here after LateUpdate, while Unity runs its trigger callbacks
			// in the physics step, before Update.
			CheckTriggers();
			EndFrame();
		}

		private static List<T> Running<T>() where T : Behaviour
		{
			return objects.ToArray().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<T>()).Where(b => b.enabled && !b.destroyed).ToList();
		}

		/// <summary>Awake for each behaviour whose object has become active.</summary>
		internal static void AwakeAll()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
						if (!behaviour.awoken)
						{
							behaviour.awoken = true;
							Call(behaviour, "Awake", null);
						}
		}

		/// <summary>Calls the method of that name, with the value where it takes one argument.</summary>
		internal static object Call(object target, string name, object value)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null)
				return null;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			// An exception thrown by a message goes up and ends the frame here, while Unity logs
			// it and goes on with the other behaviours.
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		private static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.ContainsKey(key))
			{
				MethodInfo method = null;
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			return methods[key];
		}

		// A trigger collider that starts to overlap a collider with a Rigidbody gets OnTriggerEnter.
		private static void CheckTriggers()
		{
			List<Collider> colliders = objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider>()).ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders)
				{
					// Only a Rigidbody on the other collider's object counts here; Unity also
					// raises the event when the Rigidbody sits on the trigger's side.
					if (other == trigger || other.GetComponent<Rigidbody>() == null || !trigger.Overlaps(other))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(trigger, other);
					now.Add(pair);
					// Only the trigger's object gets a message, and only on entry; Unity also
					// sends OnTriggerEnter to the other object and has OnTriggerStay and
					// OnTriggerExit, which nothing here sends.
					if (!touching.Contains(pair))
						trigger.gameObject.SendMessage("OnTriggerEnter", other);
				}
			touching = now;
		}

		private static void EndFrame()
		{
			foreach (Object obj in toDestroy.ToArray())
				Remove(obj);
			toDestroy.Clear();

			if (levelToLoad >= 0)
			{
				foreach (GameObject go in objects.ToArray())
					if (!Kept(go))
						Remove(go);
				Load(levelToLoad);
				levelToLoad = -1;
			}

			// An additive load keeps the objects already there.
			foreach (AsyncOperation operation in loading.Where(op => op.allowSceneActivation).ToArray())
			{
				loading.Remove(operation);
				Load(operation.level);
				operation.isDone = true;
				operation.progress = 1f;
			}
		}

		private static void Load(int level)
		{
			Application.loadedLevel = level;
			Console.WriteLine("[scene] " + scenes[level].Method.Name);
			scenes[level]();
		}

		private static bool Kept(GameObject go)
		{
			return go.kept || (go.transform.parent != null && Kept(go.transform.parent.gameObject));
		}

		private static bool Under(GameObject go, GameObject root)
		{
			return go == root || (go.transform.parent != null && Under(go.transform.parent.gameObject, root));
		}

		private static void Remove(Object obj)
		{
			Component component = obj as Component;
			if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}

			foreach (GameObject go in objects.Where(o => Under(o, (GameObject)obj)).ToArray())
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
		}
	}
}
