/*
 * Picks dress 7 when the Christmas date check passes, and otherwise a random dress from 0 to 6.
 */
using UnityEngine;

public class DormitoryGirlDresser : BillboardCharacterDresser
{
	protected override int SelectDress()
	{
		DateTimeUtil.SetNow();
		if(DateTimeUtil.CheckXmas(false))
		{
			return 7;	// クリスマス用の衣装の番号
		}
		else
		{
			return Random.Range(0, 7);
		}
	}
}
