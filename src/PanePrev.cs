/*
 * Previous-pane arrow for a PaneSwipeNew. It steps back on tap and shows its active texture
 * whenever the active index is above zero, refreshing on each OnSelect.
 */
using UnityEngine;

public class PanePrev : AbstractButton, IClickable
{
    public PaneSwipeNew controlledScript;
    public Texture inactiveTex;
    public Texture activeTex;
    
    bool isActive
    {
        get
        {
			return controlledScript.activeItemIndex != 0;
        }
    }
    
    void Awake()
    {
        // Unlike PaneNext, it reads controlledScript in Awake, so the link must already be set.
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
        controlledScript.Prev();
    }
}
