/*
 * Both methods save the hips position as a world point, converted from its local position through
 * this transform.
 */
using UnityEngine;

public class ShooterAnimationControl : MonoBehaviour
{
		public Transform hips;
		
		public Vector3 hipsPos;

		public Vector3 hipsLastPos;
		
		public bool startControl;

		public void StartControl ()
		{
				hipsLastPos = transform.TransformPoint (hips.localPosition);
		}

		public void StopControl ()
		{
				hipsLastPos = transform.TransformPoint (hips.localPosition);
		}
}
