using UnityEngine;

/// <summary>
/// 	Picks the object (collider with a Touchable script) under the first touch.
/// 	On touch begin the picked object is stored as "touchedObject" and notified,
/// 	while the finger moves it gets drag notifications, and when the finger is released
/// 	it is notified and "touchedObject" is set to null.
/// </summary>
public class STouchSCamController : MonoBehaviour
{

    Touchable touchedObject;

    public Camera cam;

    public string touchPhase;

    Touch touch;
    RaycastHit hit;
    Ray ray;

    public LayerMask layerMask;
    int layerMaskVal;

    public int distance = 1100;

    public Vector3 lastMousePos;


    void Awake()
    {
        // Only the first touch is tracked, so a second finger cannot start another pick.
        Input.multiTouchEnabled = false;
        layerMaskVal = layerMask.value;
    }

    // Use this for initialization
    void Start()
    {
        if (!cam)
        {
            // Falls back to a Camera on this object; without one, picking on touch begin throws.
            cam = (Camera)transform.GetComponent(typeof(Camera));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only touch 0 is read; its phase drives down, drag and up.
            touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    {
                        // Cancel is treated as release, so the object always gets OnTouchUp.
                        if (touchedObject)
                        {
                            touchedObject.OnTouchUp();

                            touchedObject = null;
                        }
                        break;
                    }
                case TouchPhase.Moved:
                    {
                        if (touchedObject)
                        {
                            // Drag fires only when the pointer position actually changed since the
                            // last frame.
                            if (Input.mousePosition != lastMousePos)
                            {
                                touchedObject.OnTouchDrag();
                            }

                            lastMousePos = Input.mousePosition;
                        }
                        break;
                    }
                case TouchPhase.Began:
                    {
                        ray = cam.ScreenPointToRay(touch.position);
                        hit = new RaycastHit();

                        // Hits beyond distance or outside layerMask are ignored; a hit without
                        // Touchable leaves touchedObject null.
                        if (Physics.Raycast(ray, out hit, distance, layerMaskVal))
                        {
                            touchedObject = hit.transform.GetComponent<Touchable>();

                            if (touchedObject)
                            {
                                touchedObject.OnTouchDown();
                                lastMousePos = Input.mousePosition;
                            }
                        }

                        break;
                    }
                default:
                    break;
            }
        }

    }

    public void Toggle(bool enable)
    {
        gameObject.SetActive(enable);
        // Deactivating stops Update, so a held object is released here or it would never get
        // OnTouchUp.
        if (!enable)
        {
            if (touchedObject)
            {
                touchedObject.OnTouchUp();
                touchedObject = null;
            }
        }
    }


}
