using UnityEngine;

// The training missiles, a new pilot's standard armament (GlobalData.DefaultArm): the homing missile of
// Stalkingfire with a weaker shell and fewer levels.
public class ArmTrainingmissileAction : ArmStalkingfireAction
{
    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 26;

    public override string GetDisplayName() => "Trainingmissile";

    /// <summary>
    /// Firing is inherited unchanged. Only the id, name and level table differ.
    /// </summary>
    protected override int[] GetLevelTable() => new int[] { 1, 10, 9999, 9999, 9999 };

    //=======================================================================================
}
