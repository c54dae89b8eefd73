using UnityEngine;
using System.Collections;

/// <summary>
/// Swipe catcher
/// </summary>

public class SwipeCatcher : Touchable
{

    /// <summary>
    /// Sets the global reference on Start, so SwipeCatcher.instance stays null until this object's
    /// first frame has run.
    /// </summary>
    void Start ()
    {
        instance = this;
	}

    public static SwipeCatcher instance; // GLOBAL REF TO SELF INSTANCE
    /// <summary>
    /// Must run before any throw, because StartShootTime calls control.Shoot and reads the finger
    /// trail created here.
    /// </summary>
    public void Init(LevelController l) // INIT THE SWIPE CATCH
    {
        control = l;
        Debug.Log("[Swipe Control] initialized. control object : " + control);
        // ------------------------- finger trail
        GameObject trail = Instantiate(Resources.Load("prefabs/Other/FingerTrail", typeof (GameObject))) as GameObject;
        trail.transform.parent = transform;
        fingerTr = trail.GetComponent<FingerTrail>();
        fingerTr.Init();
    }

    public static bool inputEnabled; // INPUT ENABLED

    public LevelController control; // REF TO CONTROL OF THE LEVEL
    private float strength; // STRENGTH OF A THROW
    private Vector3 startMousePos; // START POS OF A TOUCH
    private Vector3 endMousePos; // END POS OF A TOUCH 
    private float shotLength; // LENGTH OF A TOUCH
    private Vector3 shotDirection; // DIRECTIOn OF A THROW
    private bool correctShoot; // IS A THROW CORRECT ???

    /// <summary>
    /// Seconds a swipe may last before the throw is worked out; ResetValues puts it back to 1 on
    /// each touch down.
    /// </summary>
    private float shootTime = 1f;
    private bool shotRelease; // IS A BALL IS OUT ?? so, no other taps

    private float maxX; // MAX X POSITION OF THE TOUCH
    private float minX; // MIN X POSITON OF THE TOAUCH

    public bool dragRegistered; // WAS THERE A DRAG WITH A FINGER ???
    private FingerTrail fingerTr; // REF TO THE FINGER TRAIL

    private bool swipeStarted;


    // ------------------------------------------ EVENT HANDLERS

    public override void OnTouchDown() // FIRST PLACE A FINGER IN A SCREEN
    {

        if (!GamePlayController.inputEnabled)
        {
            return;
        }

        if (!inputEnabled)
            return;

        swipeStarted = true;
        Debug.Log("touch down");
        ResetValues(); // MAKE A PUSH STRENGTH EQUAL 0
        float xScreenPoint = Input.mousePosition.x / Screen.width; // X POSITION OF THE TOUCH ON THE SCREEN
        float yScreenPoint = Input.mousePosition.y / Screen.height; // Y POSITION OF THE TOUCH ON THE SCREEN

        // A swipe only counts if it starts in the bottom-centre band: x between 40% and 60% of the
        // width and y in the lowest 20%. For example, on a 1000 by 2000 screen a touch at (500,
        // 300) is accepted and one at (500, 500) is not.
        if (xScreenPoint > 0.6 || xScreenPoint < 0.4 || yScreenPoint > 0.2)
        {
            swipeStarted = false;
            return;
        }

        startMousePos = Input.mousePosition;
        // Strength starts at 10 and DecreaseStrength lowers it by 10 per second, so it reaches 0
        // after about one second.
        strength = 10f;
            
        StartCoroutine(DecreaseStrength());
        StartCoroutine(StartShootTime());
    }

    public override void OnTouchDrag() // WE ARE DRAGGING A FINGER ON THE SCREEN
    {
        
        if (!GamePlayController.inputEnabled)
        {
            return;
        }

        if (!inputEnabled)
            return;

        if (!swipeStarted)
            return;

        // The trail coroutine starts once per swipe; dragRegistered stays true until the next
        // touch down resets it.
        if (!dragRegistered)
        {
            if (!shotRelease)
            {
                if (fingerTr!=null)
                {
                    StartCoroutine(fingerTr.DrawFingerTrail()); // DRAW THE FINGER TRAIL
                }

                dragRegistered = true;
            }
        }
    }

    public override void OnTouchUp() // TOUCH UP
    {
        if (!GamePlayController.inputEnabled)
        {
            return;
        }
        if (!inputEnabled)
            return;

        if (!swipeStarted)
            return;

        swipeStarted = false;
        shotRelease = true;
        // StopCoroutine with a string only stops coroutines started by that name, and
        // DecreaseStrength is started by reference, so this call may not stop it.
        StopCoroutine("DecreaseStrength"); // NO DECREASES
    }

    // ------------------------------------------ EVENT HANDLERS

    private void ResetValues() // RESET VALUES
    {
        strength = 0;
        shootTime = 1f;
        shotRelease = false;

        dragRegistered = false; // NO DRAG YET

        maxX = 0f; // MAX X POS OF THE TOUCH
    }


    private IEnumerator DecreaseStrength() // DECREASE A STRENGTH
    {
        // Runs every frame until strength reaches 0 and is clamped there.
        while (true)
        {
            strength -= Time.deltaTime*10f;
            if (strength <= 0f)
            {
                strength = 0f;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The ball is thrown when the finger lifts or the one-second window runs out, if a drag was
    /// registered.
    /// </summary>
    private IEnumerator StartShootTime() // START SHOOTING THE BALL
    {
        int side = 0; // DIRECTION OF THE CURVE
        while (shootTime > 0)
        {
            shootTime -= Time.deltaTime;
            side = GetDirection(); // GET A DIRECTIN OF A TOUCH
            GetMaxX(side); // GET AN X POSITION
            if (shotRelease) break; // THROW THE BALL
            yield return null;
        }
        if (dragRegistered) // IF THERE WAS A DRAGIN OF FINGER
        {
            if (!shotRelease) // IF A BALL IS NOT OUT
            {
                shotRelease = true; // RELEASE THE BALL
                StopCoroutine("DecreaseStrength"); // DO NOT DECREASE THE STRENGTH ANYMORE
            }

            // The curve side is measured from the trail's middle point against the line from its
            // first to its last point.
            Vector3 middleCurvePoint = fingerTr.GetMiddlePoint(); // GET THE MIDDLE POINT OF THE CIRVE

            int fingerCurveSide = GetDirectionToLine(fingerTr.GetFirstPoint(), // GET THE SIDE OF THE CURVE
                middleCurvePoint, fingerTr.GetLastPoint()); 
            Vector3 curveDirection = Vector3.Cross(fingerTr.GetFirstPoint() - // CALCULATE DIRECTION OF THE CURVE
                fingerTr.GetLastPoint(), Vector3.forward);
            curveDirection.Normalize();

            Vector3 straightMiddle = GlobalHelper.GetMiddleVector(fingerTr.GetFirstPoint(), // FIND MIDDLE OF THE CURVE
                fingerTr.GetLastPoint(), false, 0.1f);
            float dist = Vector3.Distance(middleCurvePoint, straightMiddle); // FIND A DISTANCE BETWEEN CURVE POINTS
            Vector3 ballPos = Camera.main.transform.localPosition; // CALCULATE A DEPTH OF A BALL
            float range = Mathf.Abs(ballPos.z);
            Vector3 first = Camera.main.ScreenToWorldPoint(new Vector3(startMousePos.x, startMousePos.y, range)); // CALCULATE THE WORLD POINT OF A TOUCH

            // The end point is 11.5 units deeper than the start point, which matches the depth of
            // the plane below.
            Vector3 endPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, range + 11.5f)); // CALCULATE THE END POINT


            Vector3 third = GlobalHelper.GetMiddleVector(first, endPos, false, 0.1f); // FIND MIDDLE OF TEH FULL CURVE

            Debug.DrawRay(first, (endPos - first), Color.red, 15f);

            Vector3 curveWorldDirection = Vector3.Cross(endPos - first, Vector3.up); // CALCULATE CURVE WORLD DIRECTION IN 3D SPACE
            curveWorldDirection.Normalize();
            // The bend is twice the trail's deviation from straight, applied opposite to the
            // finger's curve side.
            Vector3 curveMiddlePoint = third + curveWorldDirection*(-fingerCurveSide)*(dist*2f); // CALCULATE 3D SPACE MIDDLE POINT OF THE CURVE
            // The plane faces the camera at z = 11.5. The ray from the origin toward the curve's
            // middle point is cast onto it.
            Plane plane = new Plane(-Vector3.forward, new Vector3(0f, 0f, 11.5f)); // COORIDNATE SYSTEM
            Ray myRay = new Ray(new Vector3(0f, 0f, 0f), (curveMiddlePoint - first).normalized); // TRANSFORM THE CURVE TO COORIDNATES
            Vector3 curveGatePoint = default(Vector3);



            float newDist;
            // If the ray misses the plane, curveGatePoint stays at (0,0,0).
            if (plane.Raycast(myRay, out newDist))
            {
                curveGatePoint = myRay.GetPoint(newDist);
            }
            Debug.DrawRay(third, (curveMiddlePoint - third), Color.red, 15f);
            Debug.DrawRay(first, (curveGatePoint - first), Color.red, 15f);

            // The sign tells which side of the vertical line through the origin the end point lies
            // on.
            int gateEndSide = GetDirectionToLine(new Vector3(0f, 0f, 0f), endPos, new Vector3(0f, 100f, 0f)); // GET THE SIDE OF THE CURVE TO THE FINISH POINT
            float distFromMiddleToGateCurve = Vector3.Distance(third, curveMiddlePoint); // CALCULATE A CURVE INTENSITY BY THE


            CurveParams curve = new CurveParams(endPos, curveMiddlePoint, curveGatePoint, gateEndSide, 0, distFromMiddleToGateCurve, first); // SET THE PARAMETERS OF THE CURVE
            control.Shoot(curve); // THROW THE BALL


            StartCoroutine(fingerTr.Reset()); // RESET A FINGER TRAIL


        }

    }

    private int GetMaxX(int marker)
    {
      
        Vector3 mousePos = Input.mousePosition;
        Vector3 mPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 10f));
        if (mPos.x > maxX) maxX = mPos.x;
        // minX is never reset in ResetValues, so it only ever holds the lowest x seen.
        if (mPos.x < minX) minX = mPos.x;
        return marker;
    }

    // here our directin
    int GetDirection() // GET A DIRECTION OF TOUCH
    {
        
        int marker = 0;
        Vector2 firstPoint = new Vector2(startMousePos.x, startMousePos.y);
        Vector2 secondPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector3 thirdPoint = new Vector2(startMousePos.x, startMousePos.y + 100f);
        float dir = AngleDir(firstPoint, secondPoint, thirdPoint); 
        if (dir > 0f)
        {
            marker = 1;
        }
        else if (dir < 0f)
        {
            marker = -1;
        }
   

        return marker;
    }

    /// <summary>
    /// Returns 1, -1 or 0 for the sign of the 2D cross product; z is ignored.
    /// </summary>
    int GetDirectionToLine(Vector3 first, Vector3 second, Vector3 third)
    {
        int marker = 0;
        Vector2 firstPoint = new Vector2(first.x, first.y);
        Vector2 secondPoint = new Vector2(second.x, second.y);
        Vector3 thirdPoint = new Vector2(third.x, third.y);
        float dir = AngleDir(firstPoint, secondPoint, thirdPoint); 
        if (dir > 0f)
        {
            marker = 1;
        }
        else if (dir < 0f)
        {
            marker = -1;
        }

        return marker;
    }

    // ----------------------------------------------- OTHER FUNCTIONS

    void Update()
    {

        if (!GamePlayController.inputEnabled)
        {
            return;
        }

        // Mouse button 0 stands in for touch, with down, up and held checked in that order so only
        // one handler runs per frame.
        if (Input.GetMouseButtonDown(0)) OnTouchDown();
        else if (Input.GetMouseButtonUp(0)) OnTouchUp();
        else if (Input.GetMouseButton(0)) OnTouchDrag(); // CALL THE FUNCTIONS OF TOUCHES
    }

    // ANGLE DIRECTION, WORLD SPACE OF THE CURVE
    public float AngleDir(Vector2 A, Vector2 B, Vector2 C)
    {
        // This is the 2D cross product of AB and AC. It is positive when C lies counter-clockwise
        // of AB and 0 when the points are collinear.
        return (B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x);
    }




}
