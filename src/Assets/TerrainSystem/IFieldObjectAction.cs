/*
 * Field objects answer an Encounter from an int direction with a Vector3.
 */
using UnityEngine;

public interface IFieldObjectAction
{
    Vector3 Encounter(int theDirection);
}
