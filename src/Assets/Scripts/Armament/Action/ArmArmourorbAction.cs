/*
 * Toggles a shield body spawned from itsBodyPrefab as a child of this armament and registered as
 * the shield object on the parent's ThrustMotor. On the first activation it searches the parent's
 * children, including inactive ones, for IShieldInterlock components of a different armament id,
 * switches them off and caches them. Later activations switch the cached ones off again, so only
 * one shield type stays up. Update clears the active state when the body has been destroyed
 * elsewhere.
 */
using UnityEngine;

public class ArmArmourorbAction : ArmamentAction, IShieldInterlock
{
	[SerializeField]
	private GameObject itsBodyPrefab;

	private GameObject itsBody;
	private ThrustMotor itsThrustMotor;
	private int itsLuckLevel;
	private IShieldInterlock[] itsOtherShield;
	private enumInterlockStatus itsInterlockStatus;
	private bool itsActiveFlag;

	protected override void StartArmament()
	{
		itsThrustMotor = itsTransform.parent?.GetComponent<ThrustMotor>();
	}

	private void Update()
	{
		if(itsActiveFlag && itsBody == null)
		{
			itsActiveFlag = false;
			SendBusySignal(false);
		}
	}

	private void SetLuckLevel(int theLuckLevel)
	{
		itsLuckLevel = theLuckLevel;

		// Without a body, the new luck level only takes effect at the next spawn.
		if(itsBody != null)
		{ //アーマラス展開中にレベルを変更されたとき
			itsBody.GetComponent<ArmourorbController>().SetShieldLevel(itsRuntimeLevel, itsLuckLevel);
		}
	}

	protected override void TriggerOn()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			SendBusySignal(false);

			if(itsBody != null)
			{
				Object.Destroy(itsBody);
				itsBody = null;
			}

			if(itsThrustMotor)
			{
				itsThrustMotor.SetShieldObject(null);
			}
		}
		else
		{
			switch(itsInterlockStatus)
			{
			case enumInterlockStatus.INIT:
				{
					IShieldInterlock[] theShield = itsTransform.parent.GetComponentsInChildren<IShieldInterlock>(true);
					// A single match means only one shield, and status NONE then skips the lockout
					// on every later activation, because the status never returns to INIT.
					if(theShield != null && 1<theShield.Length)
					{
						int theCount = 0;
						// Sized one less than the matches, since a component with this armament id
						// rejects itself in CheckOtherShield; Array.Resize then trims it to the
						// count actually locked out.
						itsOtherShield = new IShieldInterlock[theShield.Length-1];
						for(int i=0; i<theShield.Length; i++)
						{
							if(theShield[i].CheckOtherShield(GetArmamentId()))
							{
								theShield[i].LockoutShield();
								itsOtherShield[theCount] = theShield[i];
								theCount++;
							}
						}
						System.Array.Resize(ref itsOtherShield, theCount);
						itsInterlockStatus = enumInterlockStatus.ACTIVE;
					}
					else
					{
						itsInterlockStatus = enumInterlockStatus.NONE;
					}
				}
				break;
			case enumInterlockStatus.ACTIVE:
				foreach(IShieldInterlock theOtherShield in itsOtherShield)
				{
					theOtherShield.LockoutShield();
				}
				break;
			}

			itsActiveFlag = true;
			SendBusySignal(true);

			itsBody = Object.Instantiate(itsBodyPrefab, itsTransform.position, itsTransform.rotation, itsTransform);

			ArmourorbController theBodyController = itsBody.GetComponent<ArmourorbController>();
			theBodyController.SetOwner(gameObject);
			theBodyController.SetShieldLevel(itsRuntimeLevel, itsLuckLevel);

			// Player units get PlayerShield, EnemyBodyS units get EnemyShield, and any other layer
			// is passed through unchanged.
			if(gameObject.layer == itsPlayerLayer)
			{
				theBodyController.SetLayer(LayerMask.NameToLayer("PlayerShield"));
			}
			else if(gameObject.layer == LayerMask.NameToLayer("EnemyBodyS"))
			{
				theBodyController.SetLayer(LayerMask.NameToLayer("EnemyShield"));
			}
			else
			{
				theBodyController.SetLayer(gameObject.layer);
			}

			if(itsThrustMotor)
			{
				itsThrustMotor.SetShieldObject(itsBody);
			}
		}
	}

	protected override void TriggerOut()
	{
		if(itsActiveFlag)
		{
			itsActiveFlag = false;
			SendBusySignal(false);

			if(itsBody != null)
			{
				Object.Destroy(itsBody);
				itsBody = null;
			}

			if(itsThrustMotor)
			{
				itsThrustMotor.SetShieldObject(null);
			}
		}
	}

	public void LockoutShield()
	{
		TriggerOut();
	}

	public bool CheckOtherShield(int theArmamentId)
	{
		// True for any armament id other than this one's, so Armourorbs never lock each other out
		// through this check.
		return !(theArmamentId == GetArmamentId());
	}

	public override bool GetStatus()
	{
		return itsActiveFlag;
	}

	public override int GetArmamentId()
	{
		return 21;
	}

	public override string GetDisplayName()
	{
		return "Armourorb";
	}

	public override bool GetOffsetMode()
	{
		return false;
	}

	public override Vector4 GetActionRange()
	{
		return new Vector4(30.0f, 180.0f, 0.0f, -1.0f);
	}

	protected override int[] GetLevelTable()
	{
		return new int[5]{5, 15, 50, 9999, 9999};
	}

	private enum enumInterlockStatus
	{
		INIT,
		NONE,
		ACTIVE,
	};
}
