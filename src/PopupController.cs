/*
 * Fills and shows a popup with a message, up to three buttons and an optional image. It then turns
 * mouse releases over popup-layer colliders into calls of the matching button action. The shorter
 * Setup overloads pass nulls for unused buttons to the full one. Setup must run before Update,
 * because it stores the actions and finds the popup camera.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

    /// <summary>
    /// Each callback receives the popup's own transform.
    /// </summary>
    public delegate void ButtonAction(Transform tr);

    public Renderer image;
    public TextMesh popupText;
    public TextMesh button1text, button2text, button3text;
    public Shader replacementShader;

    ButtonAction button1action, button2action, button3action;

    Camera popupCam;
    Camera mainCam;

    public void Setup(string text, string btn1text, PopupController.ButtonAction button1action, Texture imageTex = null)
    {
        Setup(text, btn1text, null, null, button1action, null, null, imageTex);
    }

    public void Setup(string text, string btn1text, string btn2text, PopupController.ButtonAction button1action, PopupController.ButtonAction button2action, Texture imageTex = null)
    {
        Setup(text, btn1text, btn2text, null, button1action, button2action, null, imageTex);
    }

    /// <summary>
    /// Button shaders, when given, are applied to the renderer of each button text's parent object.
    /// </summary>
    public void Setup(string text, string btn1text, string btn2text, string btn3text, PopupController.ButtonAction button1action, PopupController.ButtonAction button2action, PopupController.ButtonAction button3action, Texture imageTex = null, 
        Shader btn1shader = null, Shader btn2shader = null, Shader btn3shader = null)
    {
        if (image != null)
            image.material.mainTexture = imageTex;
       
        popupText.text = text;

        // Unity's object test is false for both null and destroyed text meshes, so missing button
        // texts are skipped.
        if (button1text)
            button1text.text = btn1text;
        if (button2text)
            button2text.text = btn2text;
        if (button3text)
            button3text.text = btn3text;

        this.button1action = button1action;
        this.button2action = button2action;
        this.button3action = button3action;

        if (btn1shader != null)
            button1text.transform.parent.renderer.material.shader = btn1shader;

        if (btn2shader != null)
            button2text.transform.parent.renderer.material.shader = btn2shader;

        if (btn3shader != null)
            button3text.transform.parent.renderer.material.shader = btn3shader;

        // Activation lets Update run from the next frame; popupCam is assigned right after, before
        // that first Update.
        gameObject.SetActive(true);
        
        popupCam = GameObject.FindWithTag("PopupCamera").GetComponent<Camera>();
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Releases are ignored while the win/lose info is on screen.
            if (WinLooseInfo.infoPresent) return;

            RaycastHit hit;
            // Only colliders on the popup layer (16) are hit.
            if (Physics.Raycast(popupCam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << 16))
            {
                // The collider's tag, not its name, decides which action runs.
                if (hit.collider.CompareTag("popupBtn1"))
                {
                    button1action(transform);
                    
                }
                else if (hit.collider.CompareTag("popupBtn2"))
                {
                    button2action(transform);
                }
                else if (hit.collider.CompareTag("popupBtn3"))
                {
                    button3action(transform);
                }
            }

            try
            {
                Debug.Log(" clicked: " + hit.collider.tag + " " + hit.collider.name);
            }
            catch (System.Exception)
            {
            }
        }
    }

}
