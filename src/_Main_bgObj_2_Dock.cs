/*
 * Moves the object back and forth between Point0 and Point1 at one unit per second, turning it to
 * face each new target.
 */
using UnityEngine;

public class _Main_bgObj_2_Dock : _Main_BackgroundObject
{
    public Vector3 Point0 = Vector3.zero;
    public Vector3 Point1 = Vector3.zero;
    private Vector3 Destination = Vector3.zero;

    void Update()
    {
        _2_MoveToDestination();
    }

    public void _0_TwoPointSet(Vector3 point0, Vector3 point1)
    {
        // Only the first call, while Point1 is still zero, picks a destination; later calls just
        // change the endpoints.
        if (Point1 == Vector3.zero) _1_SetDestination(point0);
        Point0 = point0;
        Point1 = point1;
    }
    void _1_SetDestination(Vector3 Posi)
    {
        this.Destination = Posi;
        // A target with negative x keeps the default facing; any other target rotates 180 degrees
        // about y.
        if (Posi.x < 0) transform.localRotation = Quaternion.Euler(0, 0, 0);
        else transform.localRotation = Quaternion.Euler(0, 180, 0);
    }
    void _2_MoveToDestination()
    {
        // Stays idle until Point0 is set.
        if (Point0 == Vector3.zero) return;

        float Move = 1f * Time.deltaTime;
        Vector3 Dist = Destination - transform.position;
        // Within one frame's step it snaps to the target instead of overshooting, then heads for
        // the other point.
        if (Dist.magnitude > Move) transform.position += Dist.normalized * Move;
        else
        {
            transform.position = Destination;
            if (Destination == Point0) _1_SetDestination(Point1);
            else _1_SetDestination(Point0);
        }
    }
}
