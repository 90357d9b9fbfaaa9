/*
 * Remembers the last collider to enter this trigger, and clears it only when that same collider
 * exits.
 */
using UnityEngine;

public class BoxCollidingScript : MonoBehaviour
{
    public Collider TheCollidingObject;
    void OnTriggerEnter(Collider other)
    {
        TheCollidingObject = other;
    }
    void OnTriggerExit(Collider other)
    {
        if (TheCollidingObject == other) {
            TheCollidingObject = null;
        }
    }
}
