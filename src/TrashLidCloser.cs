/*
 * When a collider named Ball enters the trigger, the lid's rigidbody is handed to physics and the
 * ball is deactivated.
 */
using UnityEngine;
using System.Collections;

public class TrashLidCloser : MonoBehaviour {
	
	public Transform lid;
	
	void CloseLid() {
		Debug.Log("Close lid fiered!");
		
		if( lid != null ) {
			// Clearing isKinematic lets physics move the lid, and WakeUp starts it at once.
			lid.rigidbody.isKinematic = false;
			lid.rigidbody.WakeUp();
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		Debug.LogError("LID");
		if( collider.gameObject.name == "Ball" ) {
			CloseLid();
			StartCoroutine(DisableBall(collider.transform));
		}
	}
	
	IEnumerator DisableBall(Transform ball) {
		// The loop runs once: the ball is deactivated immediately and the coroutine ends after
		// half a second.
		while( true ) {
			ball.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			break;
		}
	}
}
