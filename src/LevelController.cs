using UnityEngine;

/// <summary>
/// Base of the controller of a level scene (LevelControllerChallenge, LevelControllerTutorial). One
/// is active per level; everything outside the level reaches it through instance.
/// </summary>
public class LevelController : MonoBehaviour
{
	protected static LevelController _instance;

	/// <summary>
	/// The active level controller, set by the controller's Init.
	/// </summary>
	public static LevelController instance
	{
		get
		{
			return _instance;
		}
	}

	public Transform shooter;
	public Transform ball;
	public Transform keeper;

	/// <summary>
	/// The level being played. Unity's serializer fills a public field of a serializable class, so it
	/// holds an empty Level until the controller assigns the real one.
	/// </summary>
	public Level thisLevel = new Level();

	public MainLoader mainLoader;

	/// <summary>
	/// Cleared while a shot is in flight; the controller sets it again when the shot is over.
	/// </summary>
	public bool canShoot = true;

	public bool reset;
	public int shotsLeft;

	/// <summary>
	/// Shields hit by the current shot (GameTrigger counts them).
	/// </summary>
	public int singleHitAims;

	public Vector3 ballStartPosition;
	public Vector3 shooterStartPosition;
	public Quaternion shooterStartRotation;

	/// <summary>
	/// The aim point of the last shot, at the depth of the goal.
	/// </summary>
	public Vector3 endPos;

	public virtual void Init()
	{
	}

	public virtual void Shoot(CurveParams c)
	{
	}

	public virtual void Loose()
	{
	}

	public virtual void TNTCounterIncrease(int instanceID)
	{
	}

	public virtual void BoxCounterIncrease(int instanceID)
	{
	}

	protected virtual void ResetStats()
	{
	}
}
