/*
 * Turns ball collisions on an obstacle into game effects, and nothing happens unless some listener
 * is subscribed to BallContact. Trash bins and back gates close a lid and flatten the ball's z
 * speed. Balloons and TNT boxes swell and vanish, while plain boxes and shields fade out. Boxes,
 * shields and TNT also feed LevelController counters. Types that clear isActivated react only
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reacts to ball hits on one obstacle. It raises BallContact for every hit and then applies the
/// behaviour for its type. Only objects named exactly "Ball" count.
/// </summary>
public class GameTrigger : MonoBehaviour 
{
            
    public delegate void EventHandler (Blocker blocker);
    /// <summary>
    /// Static, so one subscription hears hits from every trigger; the Blocker argument tells which
    /// obstacle was hit.
    /// </summary>
    public static event EventHandler BallContact;

    public Type type;

    public bool isActivated = true;

    public Blocker blocker;

    private Texture2D whiteTex;

    public Transform lid;
    private Vector3 orgPos;

    /// <summary>
    /// Per-instance set that only ever holds this object's own instance ID, so each shield adds to
    /// singleHitAims at most once.
    /// </summary>
    private HashSet<int> shieldsShootDown = new HashSet<int>();

    // Use this for initialization
    void Start() 
    {   
        whiteTex = Resources.Load("textures/UISystem/buttons/white8x8", typeof(Texture2D)) as Texture2D;
        isActivated = true;
        // Gives the Blocker data a reference back to this object's transform.
        blocker.myTransform = transform;

        if (lid != null)
        {
            // Reference position that LateUpdate restores on the trash lid every frame.
            orgPos = lid.localPosition;
        }
    }

    /// <summary>
    /// Trigger contacts only broadcast the hit; the type-specific responses run only for
    /// collisions.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (BallContact != null && collider.gameObject.name == "Ball" && isActivated == true)
        {
            BallContact(blocker);
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        if (BallContact != null && collision.collider.gameObject.name == "Ball" && isActivated == true)
        {
            BallContact(blocker);


			if(type == Type.Trash || type == Type.GateBack)
			{
				CloseLid();
				// Only z is zeroed, so the ball keeps its x and y motion.
				Vector3 oldVelocity = collision.collider.gameObject.transform.rigidbody.velocity;
				oldVelocity.z = 0.0f;
				collision.collider.gameObject.transform.rigidbody.velocity = oldVelocity;
			}

			if (type == Type.Baloon)
			{
				// No mass change, swell toward 0.1 and rate 5, so the balloon is destroyed after
				// about 0.2 seconds.
				StartCoroutine(BlowUpBox(true, 0.1f, 5f));

				Vector3 ballOldVelocity = collision.collider.gameObject.transform.rigidbody.velocity;
				ballOldVelocity.z = -1.0f;
				collision.collider.gameObject.transform.rigidbody.velocity = ballOldVelocity;

				Vector3 newVelocity = new Vector3(0,2,0);
				// Jumps
				transform.rigidbody.velocity = newVelocity;

			}

			if ( type == Type.BoxSmall || type == Type.BoxMedium || type == Type.BoxBig)
			{
				// Cleared before the fade starts so further collisions during the roughly
				// one-second fade are neither broadcast nor counted again.
				isActivated = false;

				StopBall(collision.collider.gameObject.transform);
	
				// The instance ID identifies this box to the counter.
				LevelController.instance.BoxCounterIncrease(GetInstanceID());
				StartCoroutine(HideObject(false));
			}

			if (type == Type.ShieldBig || type == Type.ShieldMedium || type == Type.ShieldSmall)
			{
				if(!shieldsShootDown.Contains(GetInstanceID()))
				{
					LevelController.instance.singleHitAims++;
					shieldsShootDown.Add(GetInstanceID());
				}

				// Hands the shield to physics so the hit can knock it about while it fades.
				transform.rigidbody.isKinematic = false;
				
				isActivated = false;
				StartCoroutine(HideObject(true));
			}
			if ( type == Type.BoxTNTBig || type == Type.BoxTNTMedium || type == Type.BoxTNTSmall)
			{
				// isActivated stays set for TNT, so another hit during the blow-up is broadcast
				// and counted again.
				LevelController.instance.TNTCounterIncrease(GetInstanceID());

				// Default arguments give a mass of 1000 and growth toward 2 at rate 0.5, about two
				// seconds before destruction.
				StartCoroutine(BlowUpBox());

			}
        }
    }

	/// <summary>
	/// Sets only the z speed to -1, keeping x and y.
	/// </summary>
	private void StopBall(Transform ball)
	{
		Vector3 oldVelocity = ball.rigidbody.velocity;
		oldVelocity.z = -1.0f;
		ball.rigidbody.velocity = oldVelocity;
	}
   
	/// <summary>
	/// t runs from 1 down to 0 at frame time, so the object lasts about one second, and the white
	/// texture shows until t drops below 0.9.
	/// </summary>
	IEnumerator HideObject(bool withRotation = false)
	{ 
		// Blinks with white and disappears when blinking ended
		
		Texture2D oldTex = renderer.material.mainTexture as Texture2D;
		renderer.material.mainTexture = whiteTex;
		Color color = renderer.material.GetColor("_Color");

		float t = 1;
		bool blink = false;


			while(t > 0f)
			{
				t -= Time.deltaTime;
				color.a = t;

				if(t < 0.9f && !blink)
				{
					renderer.material.mainTexture = oldTex;
					blink = true;
				}
				// Spin and the alpha fade apply only with rotation; without it the object just
				// flashes white and is destroyed.
				if(withRotation)
				{
					// Spin slows as t falls, from 10 degrees per frame at the start to nearly 0 at
					// the end.
					transform.Rotate(transform.up, 10 * t);

					renderer.material.SetColor("_Color", color);
				}
				yield return null;
			}
        
			Destroy(transform.gameObject);
			
	}

	IEnumerator BlowUpBox(bool turnOffCollider = false, float grow = 0.0f, float rateT = 0.0f)
	{

		// Blinks with white, grows and disappears when growing ended

		Texture2D oldTex = renderer.material.mainTexture as Texture2D;
		renderer.material.mainTexture = whiteTex;


			
		
		float t = 0;
		bool blink = false;
		
		Color color = renderer.material.GetColor("_Color");
		
		Vector3 oldScale = transform.localScale;
		Vector3 newScale = oldScale;

		if(!turnOffCollider)
		{
			// A heavy mass keeps the swelling box from being pushed around by the ball; balloons
			// skip this.
			transform.rigidbody.mass = 1000.0f;
		}


		// Zero or negative arguments keep these defaults of 2 and 0.5; t reaches 1 after 1/rate
		// seconds.
		float growTarget = 2f;
		float rate = 0.5f;
		if(grow > 0.0f)
		{
			growTarget = grow;
		}
		if(rateT > 0.0f)
		{
			rate = rateT;
		}
		
		while(t < 1f)
		{
			t += rate * Time.deltaTime;
			color.a = t;

			// Restores the original texture on the first frame where t is still below 0.2, which
			// at normal frame rates is the first frame.
			if(t < 0.2f && !blink)
			{
				renderer.material.mainTexture = oldTex;
				blink = true;
			}
				
			// Each axis is eased from its starting scale with growTarget passed as the target
			// argument.
			newScale.x = GlobalHelper.CubicEaseOut(t, oldScale.x, growTarget, 1f);
			newScale.y = GlobalHelper.CubicEaseOut(t, oldScale.y, growTarget, 1f);
			newScale.z = GlobalHelper.CubicEaseOut(t, oldScale.z, growTarget, 1f);
			transform.localScale = newScale;
				
			yield return null;
		}
		
		Destroy(transform.gameObject);
	}

	private void CloseLid()
	{
		if(lid != null)
		{
			// Making the lid non-kinematic and waking its body lets physics swing it shut on its
			// joint.
			lid.rigidbody.isKinematic = false;
			lid.rigidbody.WakeUp();
		}
	}


	private IEnumerator DisableBall(Transform ball)
	{
		while(true)
		{
			ball.gameObject.SetActive(false);

			yield return new WaitForSeconds(0.5f);

			break;
		}
	}

	void LateUpdate()
	{
		if( type == Type.Trash)
		{
			// For trash, the hinge anchor follows the lid's world position and the lid is put back
			// at its starting local position each frame, so only its rotation changes; a Trash
			// trigger needs lid set.
			lid.GetComponent<HingeJoint>().connectedAnchor = lid.position;

			lid.localPosition = orgPos;
		}
	}
	
}
