/*
 * Shared base for tappable buttons; its static backTo holds the page BackButton returns to, and
 * every subclass shares it.
 */
using UnityEngine;

public abstract class AbstractButton : MonoBehaviour, IClickable
{
    public static GameObject backTo;

    public abstract void OnClick();
}
