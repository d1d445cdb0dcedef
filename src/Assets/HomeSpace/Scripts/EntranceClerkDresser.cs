/*
 * Selects dress 1 when DateTimeUtil.CheckAprilFool reports true, and dress 0 otherwise.
 */
using UnityEngine;

public class EntranceClerkDresser : BillboardCharacterDresser
{
    protected override int SelectDress()
    {
        DateTimeUtil.SetNow();
        if (!DateTimeUtil.CheckAprilFool(false))
        {
            return 0;
        }
        return 1;
    }
}
