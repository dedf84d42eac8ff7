// Stand-in for the Unity engine (4.x API): cameras with a plain projection looking along +z, box
// colliders and ray casts, and rigidbodies with no simulation.
namespace UnityEngine
{
	/// <summary>Orthographic: orthographicSize is half the height it sees, within its rect of the screen.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		/// <summary>
		/// Any enabled camera is returned here, unlike Unity, which returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
					if (camera.enabled)
						return camera;
				return null;
			}
		}

		private float HalfWidth
		{
			get { return orthographicSize * rect.width * Screen.width / (rect.height * Screen.height); }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(0.5f + offset.x / (2f * HalfWidth), 0.5f + offset.y / (2f * orthographicSize), offset.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3((rect.x + viewport.x * rect.width) * Screen.width,
				(rect.y + viewport.y * rect.height) * Screen.height, viewport.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width - rect.x) / rect.width - 0.5f;
			float y = (position.y / Screen.height - rect.y) / rect.height - 0.5f;
			return new Ray(transform.position + new Vector3(x * 2f * HalfWidth, y * 2f * orthographicSize, 0f),
				new Vector3(0f, 0f, 1f));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	/// <summary>An axis-aligned box: its transform's position and localScale.</summary>
	public class Collider : Component
	{
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 distance = transform.position - other.transform.position;
			Vector3 reach = (transform.localScale + other.transform.localScale) * 0.5f;
			return System.Math.Abs(distance.x) < reach.x && System.Math.Abs(distance.y) < reach.y
				&& System.Math.Abs(distance.z) < reach.z;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active collider on a layer of the mask that the ray meets, along +z.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			// The ray's direction is ignored and every cast runs along +z, unlike Unity, which
			// casts along ray.direction.
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				Vector3 center = collider.transform.position;
				Vector3 half = collider.transform.localScale * 0.5f;
				float front = center.z - half.z - ray.origin.z;
				if ((layerMask & (1 << collider.gameObject.layer)) == 0 || center.z + half.z < ray.origin.z
					|| System.Math.Abs(ray.origin.x - center.x) > half.x || System.Math.Abs(ray.origin.y - center.y) > half.y)
					continue;
				front = System.Math.Max(0f, front);
				if (front >= nearest)
					continue;
				nearest = front;
				hitInfo.point = ray.origin + new Vector3(0f, 0f, front);
				hitInfo.collider = collider;
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float angularDrag;

		/// <summary>
		/// The force is added straight to velocity, unlike Unity, which scales it by the physics
		/// step and the body's mass.
		/// </summary>
		public void AddForce(float x, float y, float z)
		{
			velocity = velocity + new Vector3(x, y, z);
		}
	}
}
