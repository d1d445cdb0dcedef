// Enemies (jobs B6, B7, B8 of ../shared/jobs.md): the fields' waves, one enemy of each behaviour group, the part
// motors, through the battle field's builder and EnemyMother's table.
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Reads the enemy's EnemySentry target info as a tuple. The tests use its angle and
        /// distance entries, and treat a distance of positive infinity as the ship not being seen.
        /// </summary>
        static (float angle, float distance, float speed, float camera) Sight(GameObject enemy) =>
            enemy.GetComponent<EnemySentry>().GetTargetInfo();

        [Fact]
        public void B6_AFieldDeploysItsSeeds_AndASeedNearTheShipBecomesItsEnemy()
        {
            // Battle.Open builds slot 1, opens the battle field with random seed 4 and runs it for
            // 4 seconds. That already lets the field place its seeds before the first checks.
            using var run = Battle.Open();
            Assert.NotEmpty(GameRun.FindAll<EnemySeedAction>());
            // A seed named EnemySeed_60 must be among them. A D60 enemy must not exist yet,
            // because this test expects it to come only from that seed once the ship is close.
            Assert.Contains(GameRun.FindAll<EnemySeedAction>(), s => s.name == "EnemySeed_60");
            Assert.NotNull(GameRun.Find<EnemyE63Controller>());
            Assert.Null(GameRun.Find<EnemyD60Controller>());
            // The ship is moved straight to (400, 400), the point this test takes as near that
            // seed. The 5 second wait gives the seed time to deploy before the D60 controller is
            // looked up.
            Battle.Ship.transform.position = new Vector3(400f, 400f, 0f);
            run.Wait(5f);
            Assert.NotNull(GameRun.Find<EnemyD60Controller>());
        }

        [Fact]
        public void B6_AnUnknownEnemyIsLogged_AndNothingIsDeployed()
        {
            using var run = Battle.Open();
            EnemyMother mother = GameRun.Find<EnemyMother>();
            int seeds = GameRun.FindAll<EnemySeedAction>().Length;
            // DeployEnemy is private, so it is called through reflection with enemy number 5, two
            // zero vectors and two zero floats. If the argument count or types stop matching its
            // parameters, Invoke throws before the test reaches its checks.
            typeof(EnemyMother).GetMethod("DeployEnemy", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(mother, new object[] { 5, Vector2.zero, Vector3.zero, 0f, 0f });
            // Printed searches every line the engine output in this run for the text. The message
            // must stay exactly as written here, including the zero-padded number.
            Assert.True(run.Printed("Enemy #05 is not exist."));
            // The seed count is compared with the count taken before the call, so the failed
            // deployment must have added no seed.
            Assert.Equal(seeds, GameRun.FindAll<EnemySeedAction>().Length);
        }

        [Fact]
        public void B7_AGunFighterFindsTheShip_ChasesIt_AndShootsIt()
        {
            using var run = Battle.Open();
            // The fighter is woken at (0, 60). The 55 to 65 range assumes the ship is still near
            // the origin 1.5 seconds later.
            GameObject enemy = Battle.Wake(26, new Vector2(0f, 60f));
            run.Wait(1.5f);
            Assert.InRange(Sight(enemy).distance, 55f, 65f);
            // Samples the gap every half second for 9 seconds (18 × 0.5) and keeps the smallest
            // value. A fighter that closes in and then moves away again still passes.
            float nearest = float.PositiveInfinity;
            for (int i = 0; i < 18; i++)
            {
                run.Wait(0.5f);
                nearest = Mathf.Min(nearest, (enemy.transform.position - Battle.Ship.transform.position).magnitude);
            }
            // A closest gap under 30 shows the chase. A ship life rate under 1 shows at least one
            // hit landed.
            Assert.True(nearest < 30f);
            Assert.True(Battle.Ship.GetComponent<LifeManager>().GetLifeRate() < 1f);
        }

        [Fact]
        public void B7_ASwitchFighterTurnsItsArmamentOnNear_AndOffOnlyBeyondAMargin()
        {
            using var run = Battle.Open();
            // Both bodies are made kinematic, so physics cannot push them apart. Only the explicit
            // position sets below change the gap.
            GameObject enemy = Battle.Wake(88, new Vector2(0f, 10f));
            Battle.Ship.GetComponent<Rigidbody>().isKinematic = true;
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            run.Wait(1.5f);
            EnemyArmSwitcher switcher = enemy.GetComponent<EnemyArmSwitcher>();
            Assert.True(switcher.GetArmamentStatus());
            // The armament stays on at 15 units and must be off at 17. This pins the switch-off
            // distance between those two values.
            enemy.transform.position = new Vector3(0f, 15f, 0f);
            run.Wait(1f);
            Assert.True(switcher.GetArmamentStatus());
            enemy.transform.position = new Vector3(0f, 17f, 0f);
            run.Wait(1f);
            Assert.False(switcher.GetArmamentStatus());
        }

        [Fact]
        public void B7_AFixedEmplacementWakesOnlyWhenTheShipIsNear()
        {
            using var run = Battle.Open();
            // Woken 80 units out, the emplacement stays off. The ship is then placed at (0, 40,
            // 0), 40 units from it.
            GameObject enemy = Battle.Wake(16, new Vector2(0f, 80f));
            run.Wait(1.5f);
            EnemyArmSwitcher switcher = enemy.GetComponent<EnemyArmSwitcher>();
            Assert.False(switcher.GetArmamentStatus());
            Vector3 position = enemy.transform.position;
            Battle.Ship.transform.position = new Vector3(0f, 40f, 0f);
            run.Wait(1f);
            Assert.True(switcher.GetArmamentStatus());
            // Compared to three decimals, a nonzero z spin shows the emplacement turns. The
            // position check below shows it moved less than one unit.
            Assert.NotEqual(0f, enemy.GetComponent<Rigidbody>().angularVelocity.z, 3);
            Assert.True((enemy.transform.position - position).magnitude < 1f);
        }

        [Fact]
        public void B7_AFacingGunnerTurnsToTheShip()
        {
            using var run = Battle.Open();
            // Woken 60 units to the side of the origin. The angle is sampled at 1 s and again at 4
            // s, and its magnitude must shrink and end under 30.
            GameObject enemy = Battle.Wake(24, new Vector2(60f, 0f));
            run.Wait(1f);
            float before = Mathf.Abs(Sight(enemy).angle);
            run.Wait(3f);
            Assert.True(Mathf.Abs(Sight(enemy).angle) < before);
            Assert.True(Mathf.Abs(Sight(enemy).angle) < 30f);
        }

        [Fact]
        public void B7_AStoppingNavigatorThrustsAgainstItsBackwardDrift()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(26, new Vector2(0f, 200f));
            run.Wait(0.5f);
            // The controller is removed after 0.5 s so the navigator can be driven by hand. The
            // empty Feed passes a frame, since Unity carries out Destroy only at the end of the
            // frame.
            Object.Destroy(enemy.GetComponent<EnemyA26Controller>());
            run.Feed("");
            foreach (float side in new[] { 1f, -1f })
            {
                // For each sideways sign, the velocity is set in the enemy's local frame, -10
                // along local y with a ±1 sideways part. StopMove must then give positive thrust
                // one frame later.
                enemy.GetComponent<Rigidbody>().linearVelocity = enemy.transform.TransformDirection(new Vector3(side, -10f, 0f));
                enemy.GetComponent<EnemyNavigator>().StopMove();
                run.Feed("");
                Assert.True(enemy.GetComponent<ThrustMotor>().GetThrust() > 0f);
            }
        }

        [Fact]
        public void B7_ACompositeHostReleasesItsDockedLegsWhenItBreaks()
        {
            using var run = Battle.Open();
            // After 1.5 s, the leg EnemyA67bL must be a kinematic child of the host. Its A67b
            // collider must be set to ignore the host's A67a collider.
            GameObject host = Battle.Wake(67, new Vector2(0f, 150f));
            run.Wait(1.5f);
            Transform leg = host.transform.Find("EnemyA67bL");
            Assert.True(leg.GetComponent<Rigidbody>().isKinematic);
            Assert.True(Physics.GetIgnoreCollision(host.transform.Find("A67a").GetComponent<Collider>(), leg.Find("A67b").GetComponent<Collider>()));
            // The leg's own LifeManager is forced to end, then the test waits 2 s. The leg must
            // then be reparented to the field's enemy space, be non-kinematic and have
            // itsDockOffFlag set.
            leg.GetComponent<LifeManager>().ForceEnding();
            run.Wait(2f);
            Assert.Equal(BattleFieldController.itsEnemySpace, leg.parent);
            Assert.False(leg.GetComponent<Rigidbody>().isKinematic);
            Assert.True((bool)Host.Field(leg.GetComponent<EnemyA67bController>(), "itsDockOffFlag"));
        }

        [Fact]
        public void B7_AClusterLetsItsPartsLooseEachFromItsOwnPlace_AndTheShipOutlivesThem()
        {
            using var run = Battle.Open();
            GameObject host = Battle.Wake(19, new Vector2(0f, 25f));
            run.Wait(1f);
            // Unity's overloaded == reports a destroyed object as null. After 1 s the host must be
            // gone and exactly six M19b parts must exist.
            Assert.True(host == null);
            EnemyM19bController[] parts = GameRun.FindAll<EnemyM19bController>();
            Assert.Equal(6, parts.Length);
            var places = new System.Collections.Generic.HashSet<(int, int)>();
            // Positions are rounded to whole units and put into a set, and six entries mean no two
            // parts share a place. For example, (3.2, 5.4) and (2.9, 4.6) both round to (3, 5) and
            // would fail the count.
            foreach (EnemyM19bController part in parts) places.Add((Mathf.RoundToInt(part.transform.position.x), Mathf.RoundToInt(part.transform.position.y)));
            Assert.Equal(6, places.Count);
            // After 7 more seconds every part must be gone while the ship's life rate stays above
            // 0.
            run.Wait(7f);
            Assert.Empty(GameRun.FindAll<EnemyM19bController>());
            Assert.True(Battle.Ship.GetComponent<LifeManager>().GetLifeRate() > 0f);
        }

        [Fact]
        public void B7_ASpecialMoverGoesForAWreck_AndTakesIt()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(94, new Vector2(150f, 0f));
            // The victim is woken 40 units from the mover. Its WreckReleaser is set to rate 1
            // before SelfDestroy, so an EnemyWreckController is expected 2 s later.
            GameObject victim = Battle.Wake(58, new Vector2(150f, 40f));
            run.Wait(0.5f);
            victim.transform.Find("Wreck").GetComponent<WreckReleaser>().SetReleaseRate(1f);
            victim.GetComponent<LifeManager>().SelfDestroy();
            run.Wait(2f);
            Assert.NotNull(GameRun.Find<EnemyWreckController>());
            // Twelve more seconds are given for the mover to act. Afterwards no wreck remains and
            // the mover object still exists.
            run.Wait(12f);
            Assert.Null(GameRun.Find<EnemyWreckController>());
            Assert.NotNull(enemy);
        }

        [Fact]
        public void B7_TheSentryLosesTheShipBeyondItsRadar_AboveTheField_AndUnderStealth()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(26, new Vector2(0f, 250f));
            run.Wait(1.5f);
            // Woken 250 units out, the sentry still reports about that distance. Once the static
            // stealth flag is set, the distance must turn infinite.
            Assert.InRange(Sight(enemy).distance, 240f, 260f);
            EnemySentry.SetStealthPlayer(true);
            run.Wait(1.5f);
            Assert.Equal(float.PositiveInfinity, Sight(enemy).distance);
            // SetStealthPlayer is static, so it is cleared here before the height check.
            // GameRun.Restart also resets the game's writable static fields before every test.
            EnemySentry.SetStealthPlayer(false);
            // With stealth off, lifting the ship to z 100 must still lose it, so height above the
            // field alone hides the ship.
            Battle.Ship.transform.position = new Vector3(0f, 0f, 100f);
            run.Wait(1.5f);
            Assert.Equal(float.PositiveInfinity, Sight(enemy).distance);
        }

        [Fact]
        public void B7_AGunnerFiresOnlyInsideItsCone_AndWaitsBetweenShots()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(26, new Vector2(0f, 200f));
            run.Wait(1f);
            EnemyGunner gunner = enemy.GetComponent<EnemyGunner>();
            ArmamentAction armament = enemy.GetComponentInChildren<ArmamentAction>();
            // The gunner and armament are fetched first, then the controller is destroyed. After
            // that only the calls below drive FireDirection.
            Object.Destroy(enemy.GetComponent<EnemyA26Controller>());
            run.Wait(0.5f);
            // The first argument is 40 and then 1, while the other two stay at 10 and 0. Only the
            // first argument differs between the refused shot and the accepted one.
            gunner.FireDirection(40f, 10f, 0f);
            run.Feed("");
            Assert.False(armament.GetStatus());
            gunner.FireDirection(1f, 10f, 0f);
            run.Feed("");
            Assert.True(armament.GetStatus());
            // itsTriggerWait holds a time stamp. After a shot it must lie at least 0.9 s past
            // Time.time.
            float wait = (float)Host.Field(gunner, "itsTriggerWait");
            Assert.True(wait >= Time.time + 0.9f);
        }

        [Fact]
        public void B8_APartMotorMovesItsPartsWhileTheShipIsNear()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(88, new Vector2(0f, 30f));
            // The enemy is made kinematic so the ship cannot shove it. The blade's local z angle
            // must change within half a second while the ship is near.
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            Transform blade = enemy.transform.Find("D88").Find("Joint1").Find("D88BladeU");
            run.Wait(1f);
            float first = blade.localEulerAngles.z;
            run.Wait(0.5f);
            Assert.NotEqual(first, blade.localEulerAngles.z);
            // Moving the enemy to (0, 250) takes it far from the ship. After 4 s to settle, two
            // readings half a second apart must be equal.
            enemy.transform.position = new Vector3(0f, 250f, 0f);
            run.Wait(4f);
            float resting = blade.localEulerAngles.z;
            run.Wait(0.5f);
            Assert.Equal(resting, blade.localEulerAngles.z);
        }
    }
}
