/*
 * Cuts the texture chosen by SelectDress into eight 32-pixel sprites at 32 pixels per unit, so
 * each sprite is one unit wide; subclasses override SelectDress to pick the texture.
 */
using UnityEngine;

public class BillboardCharacterDresser : MonoBehaviour
{
	[SerializeField]
	Texture2D[] itsBaseTexture;

	public Sprite[] GetSprites(int theIndex)
	{
		Sprite[] theReturn = new Sprite[8];

		Texture2D theBase = itsBaseTexture[SelectDress()];
		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float theByUnit = 32.0f;
		uint theExtrude = 0;
		SpriteMeshType theMeshType = SpriteMeshType.FullRect;
		Rect theRect = new Rect(0.0f, 0.0f, 32.0f, 32.0f);

		for(int i = 0; i < 4; i++)
		{
			theRect.x = i * 32;

			for(int j = 0; j < 2; j++)
			{
				// The row at y 0 fills indices 0 to 3, and the row at y 32 fills 4 to 7.
				int theResultIndex = j * 4 + i;

				theRect.y = j * 32;
				theReturn[theResultIndex] = Sprite.Create(theBase, theRect,
						thePivot, theByUnit, theExtrude, theMeshType);
			}
		}
		return theReturn;
	}

	protected virtual int SelectDress()
	{
		return 0;
	}
}
