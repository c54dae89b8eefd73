/*
 * Start runs Turn, which, while turnOn is true, sweeps the light one way and then back, pausing
 * 0.5 seconds after each pair of sweeps. turnOn is checked only at the top of each loop, so if it
 * is false at Start the coroutine ends and nothing restarts it.
 */
using UnityEngine;
using System.Collections;

public class SpotlightControl : MonoBehaviour
{
		public float eulersX;


		public int marker;
		
		public float time;
		
		public float min;
		public float max;
		
		private Transform _transform;


		// Use this for initialization
		void Start ()
		{
				_transform=transform;
				StartCoroutine(Turn());
		}

	public bool turnOn=false; 
	bool turning=false;
		
	public IEnumerator Turn()
	{
		while(turnOn){
			if(!turning){
				Debug.Log("turning 1");
				yield return StartCoroutine(MoveRight (1f));
				Debug.Log("end turning 1");
				turning=true;
				}
				// turning was just set true, so each loop always does both sweeps in a row.
				if(turning){
					Debug.Log("turning 2");
					yield return StartCoroutine(MoveRight (-1f));
					Debug.Log("end turning 2");
					turning=false;
				}
			yield return new WaitForSeconds(0.5f);
		}
	}
		/// <summary>
		/// The parameter marker hides the field of the same name. The sign picks the sweep
		/// direction, and end is plus or minus 60 degrees.
		/// </summary>
		public IEnumerator MoveRight (float marker=1f)
		{
				float t=0f;
			float newRotation=0f; 
			Quaternion oldRot=_transform.rotation;
			
			float end=marker*60f;
			
			while(t<1)
			{
				// t grows by 0.1 per second, so a sweep takes about ten seconds; the last step can
				// push t a little past 1.
				t+=0.1F*Time.deltaTime;
				newRotation=GlobalHelper.QuadEaseInOut(t,0,end,1);
			// The angle is applied around the forward axis relative to the rotation saved at the
			// start, so each sweep starts from that pose.
			_transform.rotation=Quaternion.AngleAxis(newRotation,Vector3.forward)*oldRot;
			
			yield return null;
			}
		}
}
