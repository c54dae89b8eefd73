using System.Collections;
using UnityEngine;

public class PaneNext : AbstractButton, IClickable
{
    public PaneSwipeNew controlledScript;
    public Texture inactiveTex;
    public Texture activeTex;

    bool isActive
    {
        get
        {
			// Active while a pane lies to the right of the current one.
			return controlledScript.activeItemIndex < controlledScript.panes.Count - 1;
        }
    }

    void Awake()
    {
        StartCoroutine(UpdateStateC());
    }

    IEnumerator UpdateStateC()
    {
        // Waits until the pane list exists before reading its count.
        while (controlledScript == null)
        {
            yield return null;
        }

        while (controlledScript.panes == null)
        {
            yield return null;
        }

        UpdateState();
        controlledScript.OnSelect += index => UpdateState();
    }

    public void UpdateState()
    {
        if (isActive)
        {
            renderer.material.mainTexture = activeTex;
        }
        else
        {
            renderer.material.mainTexture = inactiveTex;
        }
    }

    public override void OnClick()
    {
        controlledScript.Next();
    }
}
