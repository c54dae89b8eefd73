using System.Collections;
using UnityEngine;

/// <summary>
/// The fade plane in front of the level camera (__PrefabHelper.fadePlane, placed by the level
/// controller). Fade blends its colour to a target; Finish removes the plane, after which fades do
/// nothing.
/// </summary>
public class FadeControl : MonoBehaviour
{
	static FadeControl _instance;

	void Awake()
	{
		_instance = this;
	}

	public static void Fade(Color target, float time)
	{
		if (_instance == null)
		{
			return;
		}

		_instance.StopAllCoroutines();
		_instance.StartCoroutine(_instance.FadeTo(target, time));
	}

	public static void Finish()
	{
		if (_instance == null)
		{
			return;
		}

		Debug.Log("[Fade] finished");
		Destroy(_instance.gameObject);
		_instance = null;
	}

	IEnumerator FadeTo(Color target, float time)
	{
		Color from = renderer.material.color;
		float t = 0f;

		while (t < time)
		{
			t += Time.deltaTime;
			renderer.material.color = Color.Lerp(from, target, t / time);
			yield return null;
		}

		renderer.material.color = target;
	}
}
