// Stand-in for UnityEngine.Camera (Unity 4): orthographic and perspective projection between the full screen
// (Screen.width x Screen.height, pixels from the bottom left) and the world, for a camera placed by its transform
// (scale ignored). Nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		internal float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;

		float m_Aspect = -1f;
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : Screen.width / (float)Screen.height; }
			set { m_Aspect = value; }
		}

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera cam in allCameras)
				{
					if (cam.gameObject.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}

		// Enabled cameras on active objects, in creation order.
		private static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera cam = o as Camera;
					if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
						list.Add(cam);
				}
				return list.ToArray();
			}
		}

		// allCameras, highest depth first (creation order among equal depths).
		internal static List<Camera> ByDepth()
		{
			List<Camera> list = new List<Camera>(allCameras);
			List<Camera> sorted = new List<Camera>();
			foreach (Camera cam in list)
			{
				int at = 0;
				while (at < sorted.Count && sorted[at].depth >= cam.depth)
					at++;
				sorted.Insert(at, cam);
			}
			return sorted;
		}

		// Camera space: x right, y up, z forward (distance in front of the camera).
		Vector3 CameraToWorld(Vector3 local)
		{
			return transform.position + transform.rotation * local;
		}

		// The camera-space point at depth z under viewport point (vx, vy).
		Vector3 ViewportToCamera(float vx, float vy, float z)
		{
			if (orthographic)
				return new Vector3((vx - 0.5f) * 2f * orthographicSize * aspect, (vy - 0.5f) * 2f * orthographicSize, z);
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((vx - 0.5f) * 2f * tanHalf * aspect * z, (vy - 0.5f) * 2f * tanHalf * z, z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			return CameraToWorld(ViewportToCamera(v.x, v.y, position.z));
		}

		// The ray starts on the near clip plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = CameraToWorld(ViewportToCamera(v.x, v.y, nearClipPlane));
			if (orthographic)
				return new Ray(near, transform.rotation * Vector3.forward);
			return new Ray(near, near - transform.position);
		}

		// z of the result is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float vx, vy;
			if (orthographic)
			{
				vx = local.x / (2f * orthographicSize * aspect) + 0.5f;
				vy = local.y / (2f * orthographicSize) + 0.5f;
			}
			else
			{
				float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				vx = local.x / (2f * tanHalf * aspect * local.z) + 0.5f;
				vy = local.y / (2f * tanHalf * local.z) + 0.5f;
			}
			return new Vector3(vx * Screen.width, vy * Screen.height, local.z);
		}
	}
}
