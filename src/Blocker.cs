/*
 * Serializable data for one obstacle: ID, type, points, movement kind and the Transform that
 * GameTrigger.Start fills in.
 */
using UnityEngine;

[System.Serializable]
public class Blocker 
{
    public int ID;

    public Type blockerType;

    public int points = 0; 

    public MovementType movementType;

    private Vector3 startPosition;

    private float radiusOfRotation;

    private Vector3 endPosition;

    public Transform myTransform;

    void Start()
    {
        
    }
}
