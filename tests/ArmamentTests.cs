// Armaments (jobs B3 and B4 of ../shared/jobs.md): equipped on the ship by the battle field's builder, switched
// and fired with the buttons, one of each kind against an enemy of EnemyMother's table.
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test opens the battle with chosen armaments equipped, feeds button presses through the
    /// GameRun, and checks the armament's status, the HUD text, or the lives of the ship and a
    /// target.
    /// </summary>
    public class ArmamentTests
    {
        /// <summary>The battle field with armaments equipped in slots 1, 2, ... at level 1.</summary>
        static GameRun Equipped(params int[] ids) => Battle.Open(h =>
        {
            GameStatusArmament arms = h.RefArmamentStatus();
            // Slots are numbered from 1, so the ids fill slots 1, 2 and so on. Slot 0 holds the
            // training missile without being set here.
            for (int i = 0; i < ids.Length; i++)
            {
                arms.SetEquippedArm(i + 1, ids[i]);
                arms.SetLevel(ids[i], 1, 1);
            }
        });

        /// <summary>
        /// Takes the first armament of type T under the ship, so with the same id in two slots only
        /// one of them is returned.
        /// </summary>
        static T Armament<T>() where T : ArmamentAction => Battle.Ship.GetComponentInChildren<T>();

        /// <summary>An enemy held in place ahead of the ship, a target.</summary>
        static GameObject Target(int id, float distance)
        {
            // Woken at (0, distance), along the y axis that Up thrust carries the ship up.
            GameObject enemy = Battle.Wake(id, new Vector2(0f, distance));
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            // With its Rigidbody kinematic and its navigator removed, the enemy stays put as a
            // target.
            Object.Destroy(enemy.GetComponent<EnemyNavigator>());
            return enemy;
        }

        /// <summary>
        /// A rate of 1 is full life, so &lt; 1 in the asserts means damage was taken.
        /// </summary>
        static float Life(GameObject g) => g.GetComponent<LifeManager>().GetLifeRate();

        [Fact]
        public void B3_ANewSlotFiresItsTrainingMissile_TheEquippedSlotsBecomeArmaments_AndTheNumbersSwitch()
        {
            using var run = Equipped(58, 1);
            Assert.NotNull(Armament<ArmDustballAction>());
            Assert.NotNull(Armament<ArmChargedbeamAction>());
            Assert.True(run.Printed("armament: 0  Trainingmissile_1"));
            GameObject enemy = Target(26, 30f);
            run.Feed("Select");
            run.Wait(0.2f);
            // A null parent means the fired missile has left the ship's hierarchy.
            Assert.Null(GameRun.Find<StalkingfireController>().transform.parent);
            run.Wait(1.5f);
            Assert.True(Life(enemy) < 1f);
            Assert.False(run.Printed("is not exist"));
            run.Feed("Select1", "");
            Assert.True(run.Printed("armament: 1  Dustball_1"));
            run.Feed("Select");
            Assert.True(Armament<ArmDustballAction>().GetStatus());
            // While the Dustball recharges, MenuN1 is hidden and MenuH1 at the same place is
            // shown; 1.2 s later MenuN1 is enabled again.
            Assert.False(GameRun.Named("MenuN1") != null && GameRun.Find<TMPro.TextMeshProUGUI>("MenuN1").enabled);
            Assert.True(GameRun.Find<TMPro.TextMeshProUGUI>("MenuH1").enabled);
            run.Wait(1.2f);
            Assert.True(GameRun.Find<TMPro.TextMeshProUGUI>("MenuN1").enabled);
            run.Feed("", "Select2", "");
            Assert.True(run.Printed("armament: 2  Chargedbeam_1"));
            run.Feed("Select5", "");
            // Slot 5 holds nothing, so no menu line for it is printed.
            Assert.False(run.Printed("armament: 5"));
        }

        [Fact]
        public void B4_TheChargedBeamHitsWhatIsAhead_AndItsLineGoesOffAfterAMiss()
        {
            using var run = Equipped(1);
            GameObject enemy = Target(26, 20f);
            run.Feed("Select1", "");
            // Holding Select for a second charges and fires the beam at the target 20 ahead.
            run.Hold("Select", 1f);
            run.Wait(0.5f);
            Assert.True(Life(enemy) < 1f);
            // With the target gone, the next shot hits nothing, and its line must be off 2 s after
            // the toggle.
            Object.Destroy(enemy);
            run.Wait(2f);
            run.Hold("Select", 1f);
            run.Wait(0.05f);
            Assert.True(Armament<ArmChargedbeamAction>().GetComponent<LineRenderer>().enabled);
            run.Feed("Select", "");
            Assert.True(Armament<ArmChargedbeamAction>().GetStatus());
            run.Wait(2f);
            Assert.False(Armament<ArmChargedbeamAction>().GetComponent<LineRenderer>().enabled);
        }

        [Fact]
        public void B4_TheDustballsParticlesDamageTheTarget_ButNotTheirOwner()
        {
            using var run = Equipped(58);
            GameObject enemy = Target(26, 15f);
            run.Feed("Select1", "", "Select", "");
            run.Wait(0.5f);
            Assert.True(Life(enemy) < 1f);
            ParticleSystem emitter = Armament<ArmDustballAction>().transform.Find("FireEmitter").GetComponent<ParticleSystem>();
            float life = Life(Battle.Ship);
            // A collision raised by hand against the ship's own body is reported as a self hit and
            // leaves the ship's life unchanged.
            emitter.RaiseCollision(Battle.Ship.transform.Find("ShipBody").gameObject, Vector3.zero, Vector3.up);
            Assert.True(run.Printed("RadiusDamage: Self hit"));
            Assert.Equal(life, Life(Battle.Ship));
        }

        [Fact]
        public void B4_TheDarkfieldDrawsAndWearsDownEnemiesAround_UntilItIsToggledOff()
        {
            using var run = Equipped(70);
            // Not pinned with Target: a free enemy at (20, 0), beside the ship.
            GameObject enemy = Battle.Wake(26, new Vector2(20f, 0f));
            run.Feed("Select1", "", "Select", "");
            run.Wait(1f);
            Assert.True(Armament<ArmDarkfieldAction>().GetStatus());
            Assert.True(Life(enemy) < 1f);
            run.Feed("Select", "");
            Assert.False(Armament<ArmDarkfieldAction>().GetStatus());
        }

        [Fact]
        public void B4_AClingflareFliesOut_AndBurnsTheTargetItSticksTo()
        {
            using var run = Equipped(87);
            GameObject enemy = Target(26, 25f);
            run.Feed("Select1", "", "Select", "");
            run.Wait(0.1f);
            Assert.NotNull(GameRun.Find<ClingflareController>());
            run.Wait(3f);
            Assert.True(Life(enemy) < 1f);
        }

        [Fact]
        public void B4_AHotflailSwitchedOffWhileItTurnsStopsTurningItsHead()
        {
            using var run = Equipped(10);
            run.Feed("Select1", "", "Select", "");
            run.Wait(0.3f);
            run.Feed("Select", "");
            run.Wait(0.5f);
            Assert.False(Armament<ArmHotflailAction>().GetStatus());
            Transform head = Armament<ArmHotflailAction>().transform.Find("Pivot").Find("Turret").Find("FireHead");
            // Once the flail is off, the head's local position must not change over the next half
            // second.
            Vector3 resting = head.localPosition;
            run.Wait(0.5f);
            Assert.Equal(resting, head.localPosition);
        }

        [Fact]
        public void B4_TheShieldOrbTakesTheHitsMeantForTheShip()
        {
            using var run = Equipped(63);
            run.Feed("Select1", "", "Select", "");
            run.Wait(0.5f);
            ShieldorbController orb = GameRun.Find<ShieldorbController>();
            Assert.NotNull(orb);
            float life = Life(Battle.Ship);
            // The hit at (0, 21) that costs 10% in the B5 battle test leaves the ship's life
            // unchanged while the orb is out.
            Battle.Ship.transform.Find("ShipBody").GetComponent<DamageDetector>().HitRadius(new Vector3(0f, 21f, 0f));
            Assert.Equal(life, Life(Battle.Ship));
        }

        [Fact]
        public void B4_TheAnchorHoldsTheShipBack()
        {
            using var run = Equipped(55);
            run.Hold("Up", 1f);
            // The damping after a second of thrust is the baseline the anchor must raise.
            float free = Battle.Ship.GetComponent<Rigidbody>().linearDamping;
            run.Feed("Select1", "", "Select", "", "");
            Assert.True(Armament<ArmAnchorAction>().GetStatus());
            Assert.True(Battle.Ship.GetComponent<Rigidbody>().linearDamping > free);
        }

        [Fact]
        public void B4_DamageabsorbHalvesTheDamageWhileItIsOn()
        {
            using var run = Equipped(14);
            DamageDetector body = Battle.Ship.transform.Find("ShipBody").GetComponent<DamageDetector>();
            run.Feed("Select1", "", "Select", "");
            Assert.True(Armament<ArmDamageabsorbAction>().GetStatus());
            body.HitRadius(new Vector3(0f, 21f, 0f));
            // Half the 10% the same hit costs without absorb: 1 - 0.05 = 0.95. Switched off, the
            // next hit costs the full 10%: 0.95 - 0.1 = 0.85.
            Assert.Equal(0.95f, Life(Battle.Ship), 3);
            run.Feed("Select", "");
            body.HitRadius(new Vector3(0f, 21f, 0f));
            Assert.Equal(0.85f, Life(Battle.Ship), 3);
        }

        [Fact]
        public void B4_AShieldLocksTheOtherShieldOut()
        {
            // Shieldorb (63) in slots 1 and 3, Armourorb (21) in slots 2 and 4.
            using var run = Equipped(63, 21, 63, 21);
            run.Feed("Select2", "", "Select", "");
            run.Wait(0.3f);
            Assert.True(Armament<ArmArmourorbAction>().GetStatus());
            // Setting luck to 2 while the armour orb is out must raise no engine error.
            Battle.Ship.GetComponent<LuckManagerP>().SetExternalLuck(2);
            Assert.Empty(Engine.Errors);
            run.Feed("Select1", "", "Select", "");
            run.Wait(0.3f);
            Assert.True(Armament<ArmShieldorbAction>().GetStatus());
            // Turning the shield orb on turns the armour orb off and removes its controller.
            Assert.False(Armament<ArmArmourorbAction>().GetStatus());
            Assert.Null(GameRun.Find<ArmourorbController>());
            // Armour orb on, then shield orb on again: the shield switched on last stays on,
            // without errors.
            run.Feed("Select2", "", "Select", "", "Select1", "", "Select", "");
            run.Wait(0.3f);
            Assert.Empty(Engine.Errors);
            Assert.True(Armament<ArmShieldorbAction>().GetStatus());
        }
    }
}
