/*
 * Passes a click on this stone's MouseClickReceiver to the callback given in Setup, sending the
 * stone's id in place of the mouse button.
 */
using UnityEngine;

public class MiniGame1Stone : MonoBehaviour
{
	int			itsId;
	System.Action<int>	itsClickSignal;

	public void Setup( int theId, System.Action<int> theClickSignal )
	{
		itsId = theId;
		itsClickSignal = theClickSignal;
		GetComponent<MouseClickReceiver>().SetDelegate( StoneClicked, null, null, null );
	}
	void StoneClicked( int theButton )
	{
		itsClickSignal( itsId );
	}
}
