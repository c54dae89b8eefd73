using UnityEngine;

/// <summary>
/// On the shooter model: the prop ball held during the level's intro, while the real ball is
/// hidden. It is removed when the intro ends or is skipped, which may happen twice.
/// </summary>
public class FakwBallRelease : MonoBehaviour
{
	private Transform fakeBall;

	public void ShowFakeBall(Transform fakeBall)
	{
		this.fakeBall = fakeBall;
		fakeBall.gameObject.SetActive(true);
	}

	public void DestroyFakeBall()
	{
		if (fakeBall == null)
		{
			return;
		}

		Debug.Log("[Shooter] removing the fake ball");
		Destroy(fakeBall.gameObject);
		fakeBall = null;
	}
}
