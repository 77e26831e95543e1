/*
 * Groups a hit's transform, point, direction, integer type and a point array, which is held by
 * reference, into one value.
 */
using UnityEngine;

public struct PhysicsHitStruct
{
    public Transform hitTransform;
    public Vector3 hitPoint;
    public Vector3 directions;
    public Vector3[] hitPoints;
    public int type;

    public PhysicsHitStruct(Transform hit, Vector3 hitPoint, Vector3 dir, Vector3[] hitPoints, int type)
    {
        this.hitTransform = hit;
        this.hitPoint = hitPoint;
        this.directions = dir;
        this.hitPoints = hitPoints;
        this.type = type;
    }
}
