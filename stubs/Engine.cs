// Stand-in for the Unity engine's own side, not Unity: scene, levels, keys and a frame loop calling the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static float time;
		public static bool quit;
		public static List<GameObject> scene = new ();
		public static Dictionary<string, Action> levels = new ();
		public static HashSet<string> held = new ();
		internal static HashSet<string> released = new ();
		internal static string nextLevel;
		internal static Dictionary<GameObject, float> destroys = new ();
		static List<Routine> routines = new ();
		static HashSet<(GameObject, GameObject)> touching = new ();

		internal record Routine (MonoBehaviour owner, IEnumerator body)
		{
			public float wake;
		}

		// the key goes up in the next frame
		public static void Press (string key)
		{
			released.Add (key);
		}

		public static void Run (float seconds)
		{
			for (int frames = (int)Math.Round (seconds / step); frames > 0; frames--)
				Frame ();
		}

		static void Frame ()
		{
			time += step;
			List<MonoBehaviour> scripts = scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started)) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (MonoBehaviour script in scripts)
				Send (script, "FixedUpdate");
			Physics ();
			foreach (MonoBehaviour script in scripts)
				Send (script, "Update");
			foreach (Routine routine in routines.Where (r => r.wake <= time).ToList ())
				Resume (routine);
			foreach (GameObject gone in destroys.Where (d => d.Value <= time).Select (d => d.Key).ToList ()) {
				destroys.Remove (gone);
				scene.Remove (gone);
				routines.RemoveAll (r => r.owner.gameObject == gone);
			}
			released.Clear ();
			if (nextLevel != null) {
				scene.Clear ();
				routines.Clear ();
				destroys.Clear ();
				Application.loadedLevelName = nextLevel;
				nextLevel = null;
				levels [Application.loadedLevelName] ();
			}
		}

		// moves each Rigidbody, then sends OnCollisionEnter to both sides of each pair of boxes that begin to overlap
		static void Physics ()
		{
			// Bodies move by velocity only: unlike Unity, there is no gravity, mass or pushing
			// apart on contact.
			foreach (GameObject body in scene.Where (o => o.rigidbody != null))
				body.transform.position += body.rigidbody.velocity * step;
			// Every Collider is an axis-aligned box sized by localScale, rotation ignored, and any
			// two may collide without a Rigidbody, which Unity requires on one side.
			List<GameObject> boxes = scene.Where (o => o.GetComponent<Collider> () != null).ToList ();
			HashSet<(GameObject, GameObject)> overlaps = new ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Vector3 gap = Nearest (boxes [i], boxes [j]) + -boxes [i].transform.position, size = boxes [i].transform.localScale;
					if (Math.Abs (gap.x) * 2 >= size.x || Math.Abs (gap.y) * 2 >= size.y || Math.Abs (gap.z) * 2 >= size.z)
						continue;
					overlaps.Add ((boxes [i], boxes [j]));
					if (touching.Contains ((boxes [i], boxes [j])))
						continue;
					Collide (boxes [i], boxes [j]);
					Collide (boxes [j], boxes [i]);
				}
			touching = overlaps;
		}

		// the point of the other's box nearest this one's centre; the boxes overlap where it is inside this one
		static Vector3 Nearest (GameObject self, GameObject other)
		{
			Vector3 centre = self.transform.position, at = other.transform.position, half = other.transform.localScale * 0.5f;
			return new Vector3 (Math.Clamp (centre.x, at.x - half.x, at.x + half.x),
				Math.Clamp (centre.y, at.y - half.y, at.y + half.y), Math.Clamp (centre.z, at.z - half.z, at.z + half.z));
		}

		static void Collide (GameObject self, GameObject other)
		{
			Collision collision = new Collision { collider = other.GetComponent<Collider> (), gameObject = other,
				contacts = new [] { new ContactPoint { point = Nearest (self, other) } } };
			foreach (MonoBehaviour script in self.components.OfType<MonoBehaviour> ().ToList ())
				Send (script, "OnCollisionEnter", collision);
		}

		// calls a message method by name; one that returns IEnumerator runs as a coroutine
		internal static void Send (MonoBehaviour script, string message, params object[] args)
		{
			// GetMethod (string) finds public methods only, whereas Unity also calls private
			// Start, Update and similar messages.
			var method = script.GetType ().GetMethod (message);
			if (method != null && method.Invoke (script, args) is IEnumerator routine)
				script.StartCoroutine (routine);
		}

		internal static void Resume (Routine routine)
		{
			routines.Remove (routine);
			if (!routine.body.MoveNext ())
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wake = time + (wait == null ? step : wait.seconds);
			routines.Add (routine);
		}
	}
}
