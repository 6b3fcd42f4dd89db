// Stand-in for the Unity engine's physics and cameras (Physics, Raycast, colliders, Rigidbody, collisions, Camera), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Collision
	{
		GameObject other;

		internal Collision(GameObject other)
		{
			this.other = other;
		}

		public GameObject gameObject
		{
			get { return other; }
		}
	}

	public class Collider : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		// the Rigidbody on this object or the nearest parent holding one
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		internal virtual void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = transform.position;
			max = min;
		}

		internal override void CopyFrom(Component source)
		{
			enabledFlag = ((Collider)source).enabledFlag;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					center.x + ((i & 1) == 0 ? -0.5f : 0.5f) * size.x,
					center.y + ((i & 2) == 0 ? -0.5f : 0.5f) * size.y,
					center.z + ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			center = ((BoxCollider)source).center;
			size = ((BoxCollider)source).size;
		}
	}

	/// <summary>
	/// Empty here, so nothing falls or is pushed; Unity's Rigidbody moves its object under gravity
	/// and forces.
	/// </summary>
	public class Rigidbody : Component
	{
	}

	public static class Physics
	{
		internal static HashSet<int> ignoredLayers = new HashSet<int>();
		internal static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				ignoredLayers.Add(layer1 * 32 + layer2);
				ignoredLayers.Add(layer2 * 32 + layer1);
			}
			else
			{
				ignoredLayers.Remove(layer1 * 32 + layer2);
				ignoredLayers.Remove(layer2 * 32 + layer1);
			}
		}

		static List<Collider> LiveColliders()
		{
			return EngineHost.Live<Collider>().FindAll(delegate (Collider c) { return c.enabled; });
		}

		/// <summary>
		/// Tests each collider's axis-aligned world bounds, so a rotated box is hit over a larger
		/// region than in Unity, which tests the box's true shape. A collider that is not a
		/// BoxCollider is a single point here.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in LiveColliders())
			{
				if (c.gameObject.layer == 2)
					continue;
				Vector3 min, max;
				c.WorldBounds(out min, out max);
				float distance;
				if (RayHitsBox(ray, min, max, out distance) && (!hit || distance < hitInfo.distance))
				{
					hit = true;
					hitInfo.collider = c;
					hitInfo.distance = distance;
				}
			}
			return hit;
		}

		static bool RayHitsBox(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside a box hits it here at distance 0, while Unity's Raycast
			// does not report colliders that contain the ray's origin.
			distance = Math.Max(near, 0);
			return far >= distance;
		}

		static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
		{
			return minA.x <= maxB.x && minB.x <= maxA.x
				&& minA.y <= maxB.y && minB.y <= maxA.y
				&& minA.z <= maxB.z && minB.z <= maxA.z;
		}

		// sends OnCollisionEnter / OnCollisionExit for the pairs of boxes that started or stopped overlapping
		internal static void StepCollisions()
		{
			// Contacts here are bare overlaps of those bounds with nothing pushed apart, unlike
			// Unity, which separates colliding bodies.
			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Vector3[] mins = new Vector3[n];
			Vector3[] maxs = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				colliders[i].WorldBounds(out mins[i], out maxs[i]);
				bodies[i] = colliders[i].Body;
			}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if (bodies[i] == null && bodies[j] == null)
						continue;
					if ((object)bodies[i] == (object)bodies[j])
						continue;
					if (ignoredLayers.Contains(colliders[i].gameObject.layer * 32 + colliders[j].gameObject.layer))
						continue;
					if (!Overlap(mins[i], maxs[i], mins[j], maxs[j]))
						continue;
					Collider[] pair = { colliders[i], colliders[j] };
					long key = Key(colliders[i], colliders[j]);
					now[key] = pair;
					if (!contacts.ContainsKey(key))
						entered.Add(pair);
				}
			}
			HashSet<Collider> present = new HashSet<Collider>(colliders);
			List<Collider[]> exited = new List<Collider[]>();
			foreach (KeyValuePair<long, Collider[]> contact in contacts)
			{
				if (!now.ContainsKey(contact.Key) && present.Contains(contact.Value[0]) && present.Contains(contact.Value[1]))
					exited.Add(contact.Value);
			}
			contacts = now;
			foreach (Collider[] pair in entered)
			{
				Send(pair[0], pair[1], "OnCollisionEnter");
				Send(pair[1], pair[0], "OnCollisionEnter");
			}
			foreach (Collider[] pair in exited)
			{
				Send(pair[0], pair[1], "OnCollisionExit");
				Send(pair[1], pair[0], "OnCollisionExit");
			}
		}

		static long Key(Collider a, Collider b)
		{
			int low = Math.Min(a.id, b.id);
			int high = Math.Max(a.id, b.id);
			return ((long)low << 32) | (uint)high;
		}

		// to the collider's object, or else up its parents to the object holding the Rigidbody
		static void Send(Collider self, Collider other, string message)
		{
			if (self.destroyed || other.destroyed)
				return;
			Rigidbody otherBody = other.Body;
			Collision collision = new Collision(otherBody != null ? otherBody.gameObject : other.gameObject);
			Rigidbody body = self.Body;
			GameObject target = self.gameObject;
			while (true)
			{
				if (Messages.HasReceiver(target, message))
				{
					Messages.Send(target, message, collision, true, SendMessageOptions.DontRequireReceiver);
					return;
				}
				if (body == null || target == body.gameObject || target.transform.parent == null)
					return;
				target = target.transform.parent.gameObject;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);

		public static Camera main
		{
			get
			{
				return EngineHost.Live<Camera>().Find(delegate (Camera c) { return c.enabled && c.gameObject.tag == "MainCamera"; });
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				return EngineHost.Live<Camera>().FindAll(delegate (Camera c) { return c.enabled; }).ToArray();
			}
		}

		float Aspect
		{
			get { return pixelRect.width / pixelRect.height; }
		}

		// orthographic, looking along +z; the ray starts far behind the camera
		public Ray ScreenPointToRay(Vector3 position)
		{
			// Ignores the camera's rotation and any perspective, unlike Unity, which builds the
			// ray from the camera's full projection and orientation.
			Vector3 p = transform.position;
			float x = p.x + ((position.x - pixelRect.x) / pixelRect.width * 2 - 1) * orthographicSize * Aspect;
			float y = p.y + ((position.y - pixelRect.y) / pixelRect.height * 2 - 1) * orthographicSize;
			return new Ray(new Vector3(x, y, p.z - 100000f), Vector3.forward);
		}

		internal Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			float x = pixelRect.x + ((world.x - p.x) / (orthographicSize * Aspect) + 1) / 2 * pixelRect.width;
			float y = pixelRect.y + ((world.y - p.y) / orthographicSize + 1) / 2 * pixelRect.height;
			return new Vector3(x, y, world.z - p.z);
		}

		internal override void CopyFrom(Component source)
		{
			Camera c = (Camera)source;
			orthographicSize = c.orthographicSize;
			cullingMask = c.cullingMask;
			pixelRect = c.pixelRect;
		}
	}
}
