/*
 * On Awake, applies the render queue value set in the inspector to the renderer's material.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour
{
	public int renderQueue;
	
	private void Awake ()
	{
		renderer.material.renderQueue = renderQueue;
	}
}
