/*
 * Loops a tutorial hint. A state machine in Update waits, slides the object from startPoint to
 * endPoint, waits again and jumps back. Texture 1 is shown during the first wait and texture 0
 * after arrival, each applied by a coroutine after 0.1 s. When blink is set, the material colour
 * fades between transparent and opaque white, separately from the movement. ResetAnimation
 * restarts the cycle at its first wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Tutorial animation.
/// </summary>
public class TutorialAnimation : MonoBehaviour
{
    public Texture[] textures;
    public Vector3 startPoint;
    public Vector3 endPoint;
    public float moveFreq;
    public bool blink;
    public float blinkFreq;
    public float waitTimeBefore;
    public float waitTimeAfter;

    /// <summary>
    /// 0 counts down waitTimer and then moves to 1, 1 moves the object, and 2 counts down
    /// waitTimeAfter and then returns to 0 at startPoint.
    /// </summary>
    private int state;
    /// <summary>
    /// Lerp factor for the move, growing by deltaTime*moveFreq, so a moveFreq of 2 takes about half
    /// a second.
    /// </summary>
    private float timer;
    /// <summary>
    /// Lerp factor from transparent to white.
    /// </summary>
    private float blinkTimer;
    private float waitTimer;
    private bool blinkDirection;



    static readonly Color transparent = new Color(1f, 1f, 1f, 0f);
    // Use this for initialization
    void Start ()
    {
        renderer.material.mainTexture = textures[0];
        transform.localPosition = startPoint;
        renderer.material.color = Color.white;

        waitTimer = waitTimeBefore;
        
    }

    public void ResetAnimation()
    {
        StartCoroutine(TextureSwitch(0));
        transform.localPosition = startPoint;
        // The first wait after a reset lasts half a second longer than usual.
        waitTimer = waitTimeBefore + 0.5f;
        timer = 0f;
        state = 0;
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch(state)
        {
            case 0:
                if (waitTimer > 0f)
                {
                    waitTimer -= Time.deltaTime;

                    StartCoroutine(TextureSwitch(1));
                }
                else
                {
                    state = 1;
                    waitTimer = waitTimeAfter;
                }
                break;

            case 1:
                // Lerp clamps its factor, so a timer of 1 or more lands exactly on endPoint and
                // ends the move.
                if (Vector3.Distance(transform.localPosition, endPoint) < 0.01f)
                {
                    timer = 0f;
                    state = 2;
                    StartCoroutine(TextureSwitch(0));
                }
                else
                {
                    transform.localPosition = Vector3.Lerp(startPoint, endPoint, timer);
                    timer += (Time.deltaTime*moveFreq);
                }
                break;

            case 2:
                if (waitTimer > 0f)
                {

                    waitTimer -= Time.deltaTime;
                }
                else
                {
                    waitTimer = waitTimeBefore;
                    state = 0;
                    transform.localPosition = startPoint;
                }
            break;                
        }

        if(blink)
        {
            if (blinkDirection)
            {
                // The fade turns around only once blinkTimer is high enough for the lerped colour
                // to be white, and at the other end once it is low enough to be transparent.
                if (renderer.material.color == Color.white)
                {
                    blinkDirection ^= true;
                }
                else
                {
                    blinkTimer += (Time.deltaTime * blinkFreq);
                }
            }
            else
            {
                if (renderer.material.color == transparent)
                {
                    blinkDirection ^= true;
                }
                else
                {
                    blinkTimer -= (Time.deltaTime * blinkFreq);
                }
            }
            renderer.material.color = Color.Lerp(transparent, Color.white, blinkTimer);
        }
	}

    /// <summary>
    /// Applies texture n 0.1 s later.
    /// </summary>
    private IEnumerator TextureSwitch(int n)
    {
        yield return new WaitForSeconds(0.1f);
        renderer.material.mainTexture = textures[n];
        yield break;
    }


}
