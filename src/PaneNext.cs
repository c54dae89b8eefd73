/*
 * Next-pane arrow for a PaneSwipeNew. It steps the list forward on tap and shows its active
 * texture while another step is possible, refreshing on every OnSelect.
 */
using System.Collections;
using UnityEngine;

public class PaneNext : AbstractButton, IClickable
{
    public PaneSwipeNew controlledScript;
    public Texture inactiveTex;
    public Texture activeTex;

    /// <summary>
    /// With 10 panes and offsetLastPane 3 it is active for indices 0 to 6, matching where Next
    /// stops.
    /// </summary>
    bool isActive
    {
        get
        {
			// Active while Next can still move, up to the last offsetLastPane panes.
			return controlledScript.activeItemIndex < controlledScript.panes.Count - controlledScript.offsetLastPane;
        }
    }

    void Awake()
    {
        StartCoroutine(UpdateStateC());
    }

    IEnumerator UpdateStateC()
    {
        // Waits for both the script link and its panes list before the first update and the
        // subscription.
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
