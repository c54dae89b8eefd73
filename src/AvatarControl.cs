using UnityEngine;

public class AvatarControl : MonoBehaviour
{
		public Transform _transform;

		public Vector3 startMousePos;
		
		private Vector3 parentPos;

		private Vector3 finishMousePos;
		
		public float camMagnitude;
		
		public float speed = 10f;
		
		public float upperOfSlope = 3.7f;
		
		public float lowerOfSlope = 3.2f;
		
		public float anglePost;
		
		public float anglePres;
		
		private float timeStat = 0f;
		
		private float timeForTap = 0.03f;

		public bool canRayCast;

		#region  MonoBehaviour Methods


		private void Start ()
		{
		}
		
		private void Update ()
		{
				timeStat += Time.deltaTime;
				RayCast ();
				UpdateMagnitude ();
				CalculateMagnitude ();
				RotatePivot ();
				ResetRotate ();
		}


		#endregion

		#region  Class Methods


		void ResetRotate ()
		{
				if (timeStat > timeForTap) {
						CalculateMagnitude ();
				}
		}
		
		void RotatePivot ()
		{
				// The tilt from -180 to 180; at a limit it still turns back inwards.
				float tilt = _transform.eulerAngles.x > 180 ? _transform.eulerAngles.x - 360 : _transform.eulerAngles.x;
				if (Mathf.Abs (tilt) < 15 || tilt * camMagnitude > 0) {
						_transform.RotateAround (transform.position, Vector3.left, camMagnitude / speed * Time.deltaTime);
				} else {
						if (tilt > 0)
								_transform.eulerAngles = new Vector3 (15, _transform.eulerAngles.y, _transform.eulerAngles.z);
						else
								_transform.eulerAngles = new Vector3 (345, _transform.eulerAngles.y, _transform.eulerAngles.z);
				}
		}
		
		void CalculateMagnitude ()
		{
				if (Mathf.Abs (camMagnitude) >= 0.3f) {
						if (camMagnitude > 0) {
								if ((camMagnitude / speed) * Time.deltaTime < 0.005f) {
										if ((camMagnitude / speed) * Time.deltaTime > 0.005f / 5) {
												camMagnitude -= 0.0004f;
										} else {
												camMagnitude -= 0.0002f;
										}
								} else {
										camMagnitude -= 0.0004f;
								}
						} else {
								if ((camMagnitude / speed) * Time.deltaTime > -0.005f) {
										if ((camMagnitude / speed) * Time.deltaTime < -0.005f / 5) {
												camMagnitude += 0.0004f;
										} else {
												camMagnitude += 0.0002f;
										}
								} else {
										camMagnitude += 0.0004f;
								}
						}
				}
		}
		
		void UpdateMagnitude ()
		{
				if (isMouse) {
						upperOfSlope = 70 * (Mathf.PI / 180);
						lowerOfSlope = 15 * (Mathf.PI / 180);
			camMagnitude = 0.0001f;
				}
				if (Input.GetMouseButtonDown (0)) {
						ResetRotationAxis = _transform.eulerAngles;
				}

				if (Input.GetMouseButton (0)) {
						finishMousePos = Input.mousePosition;
						Vector3 mag = startMousePos - finishMousePos;
						camMagnitude = -mag.y;

						startMousePos = Input.mousePosition;
						timeStat = 0;
				}

		}
		public Vector3 ResetRotationAxis;
		
		void RayCast ()
		{
				Ray ray;
				RaycastHit hit;
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Input.GetMouseButton (0)) {
						if (Physics.Raycast (ray, out hit, 100) && hit.transform.name == "button") {
				canRayCast = true;
								startMousePos = Input.mousePosition;
						} else if (hit.transform == null) {
								if (_transform.parent != null) {
canRayCast = false;
								}

						}
				}
		}

		#endregion

#if UNITY_EDITOR
		private static bool isMouse = true;
#else
	private static bool isMouse;
#endif
}
