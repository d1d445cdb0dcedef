/*
 * Holds one armament prefab per id from 0 to 99 and hands out either a fresh instance or the
 * prefab's ArmamentAction for reading. Awake clears any slot whose prefab reports a different id,
 * so later lookups log it as missing and return null.
 */
using UnityEngine;

public class ArmamentStore : MonoBehaviour
{
	[SerializeField] private GameObject[] itsArmaments = new GameObject[100];

    private void Awake()
    {
        //idSynchronization testing
        ArmamentAction thisArmament;
        for (int i=0; i<100; i++)
        {
            if (itsArmaments[i])
            {
                thisArmament = itsArmaments[i].GetComponent<ArmamentAction>();
                if (thisArmament.GetArmamentId() != i)
                {
                    LogHandler.DisplayLog("Wrong armament #" + thisArmament.GetArmamentId().ToString("D2") + " in slot " + i.ToString() + ".");
                    itsArmaments[i] = null;
                }
            }
        }
    }

    public GameObject GetArmament(int theIndex)
    {
        if(itsArmaments[theIndex])
        {
            // Each call creates a new object, which ArmamentManagerS parents under itself.
            return Instantiate(itsArmaments[theIndex]);
        }

        LogHandler.DisplayLog("Armament #" + theIndex.ToString("D2") + " is not exist.");
        return null;
    }

    public ArmamentAction GetArmamentAction(int theIndex)
    {
        if (itsArmaments[theIndex])
        {
            // No instance is made; this reads the prefab's own component.
            return itsArmaments[theIndex].GetComponent<ArmamentAction>();
        }

        LogHandler.DisplayLog("Armament #" + theIndex.ToString("D2") + " is not exist.");
        return null;
    }
}
