/*
 * Fires one burst from a particle emitter per press; the emitter's RadiusDamage component does the
 * damage, with its rate set from the level at start. TriggerOn plays the sound and emitter, then
 * schedules FireOut after 0.95 seconds. FireOut ends the busy state.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM58 "Dustball" armament.
/// </summary>
public class ArmDustballAction : ArmamentAction
{
	AudioSource itsAudio;
	ParticleSystem itsFireEmitter;
	bool itsFireFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
	protected override void SetupArmament()
	{
		itsAudio = GetComponent<AudioSource>();
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
	protected override void StartArmament()
	{
		itsFireEmitter = itsTransform.Find("FireEmitter").GetComponent<ParticleSystem>();
        itsFireEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
	{
		// A press during the 0.95-second window is ignored.
		if (itsFireFlag == false)
		{
			itsFireFlag = true;
						
			SendBusySignal(true);
			
            itsAudio.Play();
            itsFireEmitter.Play();

            // Invoke calls FireOut by name, so renaming that method would stop the weapon from
            // ever becoming ready again.
            Invoke("FireOut", 0.95f);
        }
	}

	void FireOut()
    {
        itsFireFlag = false;
        SendBusySignal(false);
    }
	
    //発射フラグを返す。
    public override bool GetStatus()
    {
        return itsFireFlag;
    }

    //-------------------------------------------------------------------
    //アビブリティー用。

    public override int GetArmamentId()
    {
        return 58;
    }

    public override string GetDisplayName()
    {
        return "Dustball";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(20, 20, 1.2f, 1);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 150, 500 };
    }
}
