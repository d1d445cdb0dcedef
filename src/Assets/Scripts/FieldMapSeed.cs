/*
 * Base for placeholders that wait for the distance test to report the player in. The placeholder
 * then spawns the subclass's prefab under the same parent with the same position and name, lets
 * the subclass configure it in Wakeup, and destroys itself.
 */
using UnityEngine;

public class FieldMapSeed : MonoBehaviour
{
    private void Start()
    {
		GetComponent<PlayerDistanceTest1>().StartTest(PlayerIn,PlayerOut);
    }

    private void PlayerIn()
    {
        Transform theTransform = transform;

        GameObject theLargeTruckObject =  Instantiate(RefPrefab(),theTransform.parent);      
        theLargeTruckObject.transform.position = theTransform.position;
        theLargeTruckObject.name = gameObject.name;

        Wakeup(theLargeTruckObject);

		Destroy(gameObject);
    }

    protected virtual void Wakeup(GameObject theMapObject){}
    
    private void PlayerOut(){}
    
    protected virtual GameObject RefPrefab(){ return null; }
}
