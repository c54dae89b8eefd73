/*
 * Shows a flash at random spots on a tribune. Start checks the settings and launches
 * GeneratePoints, which fills the point array and tilts the object. GeneratePoints then starts
 * FlashFlashes, which moves a single flash plane from point to point until isActive turns false.
 */
using UnityEngine;
using System.Collections;

public class tribuneFlashControl : MonoBehaviour {

	public bool isActive;
	public int nrOfFlashes;
	public float flashMinX;
	public float flashMaxX;
	public float flashMinY;
	public float flashMaxY;
	public Transform flashPlane;
	public float tribuneSlope;
	public Vector3[] flashPoints;
    private Transform _cameraTransform;
	// Use this for initialization
	void Start () {
		if (isActive && flashPlane != null) {
			// Zero or negative counts fall back to 10 points.
			if (nrOfFlashes <= 0) {
				nrOfFlashes = 10;
			}
			StartCoroutine(GeneratePoints());
		}
	
	}
	
	/// <summary>
	/// Every 0.05 s the plane moves to the next point and turns to face along the line from the
	/// camera to this object. After the last point, one tick only resets the pointer, so each cycle
	/// ends with a short pause.
	/// </summary>
	IEnumerator FlashFlashes () {
		int arrayPointer = 0;
		_cameraTransform = Camera.main.transform;
		while (isActive) {
			
			if (arrayPointer < flashPoints.Length ) {
				flashPlane.transform.localPosition = flashPoints[arrayPointer];
                flashPlane.transform.rotation = Quaternion.LookRotation(transform.position - _cameraTransform.position);
				arrayPointer++;
			}
			else {
				arrayPointer = 0;
			}
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	
	IEnumerator GeneratePoints () {
		// A preset non-empty array keeps its length, but its contents are still overwritten below.
		if (flashPoints == null || flashPoints.Length == 0) {
			flashPoints = new Vector3[nrOfFlashes];
		}
		for (int i = 0; i < flashPoints.Length; i++) {
			// X ranges from -flashMinX to flashMaxX, so flashMinX 5 with flashMaxX 5 spans -5 to
			// 5; z is always 0. One point is made per frame.
			flashPoints[i] = new Vector3(Random.Range(-flashMinX,flashMaxX),Random.Range(-flashMinY,flashMaxY),0);
			yield return null;
		}
		yield return null;
		// The object is tilted by tribuneSlope degrees around the X axis only after every point
		// exists, and only then does flashing start.
		transform.rotation = Quaternion.AngleAxis(tribuneSlope,Vector3.right);
		StartCoroutine(FlashFlashes());
		
	}
	
}
