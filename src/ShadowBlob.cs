using UnityEngine;

public class ShadowBlob : MonoBehaviour {
	// Update is called once per frame
	void Update () 
	{
		// Stays at a fixed height above the parent. Facing straight down, it turns to match the
		// parent's forward direction.
		transform.position = transform.parent.position+Vector3.up*8.246965f;
		transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward);
	}
}
