// Scene 2, the battle field (jobs B1, B2, B5, B9, B10, B11 of ../shared/jobs.md), through the scene builders of the start.
using System.Reflection;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    /// <summary>
    /// Each test opens the battle field through Battle.Open, optionally editing the saved status
    /// first. It then drives the field with inputs and waits, and checks the scene, the ship and
    /// the status kept at home.
    /// </summary>
    public class BattleFieldTests
    {
        /// <summary>
        /// Hands the holder's sortie status to a check, for use once the run is back in scene 1.
        /// </summary>
        static void AtHome(System.Action<GameStatusSortie> check) => check(Holder.RefSortieStatus());

        [Fact]
        public void B1_TheBattleOpensTheAreaField_AndEscapeReturnsHomeWhereTheSortieIsCounted()
        {
            using var run = Battle.Open();
            // The area name is printed by the 'area' Watch line and shown on the FieldName text.
            Assert.True(run.Printed("area: Boundary Area"));
            Assert.Equal("Boundary Area", GameRun.Find<Text>("FieldName").text);
            Assert.True(GameRun.Named("GameEnemies").transform.childCount > 0);
            // By the time Open returns, the ship has come down to z = 0 from its start at z = 100.
            Assert.Equal(0f, Battle.Ship.transform.position.z, 3);
            run.Feed("Escape");
            // Four seconds after Escape the run is in scene 1, with one sortie counted as DONE.
            run.Wait(4f);
            Assert.Equal(1, Engine.CurrentScene);
            AtHome(s =>
            {
                Assert.Equal(1, s.GetTotalSortie());
                Assert.Equal((int)SortieManager.enumBattleResult.DONE, s.GetLastResult());
            });
        }

        [Fact]
        public void B1_B5_AShipWhoseLifeIsGoneFailsTheBattle_AndGoesHomeAfterFiveSeconds()
        {
            using var run = Battle.Open();
            LifeManager life = Battle.Ship.GetComponent<LifeManager>();
            // A ship with no life is gone within a second. The run is still in scene 2 at 4.5 s
            // and in scene 1 by 7.5 s.
            life.SelfDestroy();
            run.Wait(1f);
            Assert.Null(Battle.Ship);
            run.Wait(3.5f);
            Assert.Equal(2, Engine.CurrentScene);
            run.Wait(3f);
            Assert.Equal(1, Engine.CurrentScene);
            AtHome(s => Assert.Equal((int)SortieManager.enumBattleResult.FAIL, s.GetLastResult()));
        }

        [Fact]
        public void B1_H6_AfterADeathInTheExerciseField_AReturnedSortieIsCountedAsReturned()
        {
            // Area 0 is set before the battle opens. After the death, Select1 and Select at home
            // lead back to scene 2 within 6 s.
            using var run = Battle.Open(h => h.RefSortieStatus().SetCurrentArea(0));
            Battle.Ship.GetComponent<LifeManager>().SelfDestroy();
            run.Wait(8f);
            Assert.Equal(1, Engine.CurrentScene);
            run.Feed("Select1", "");
            run.Wait(2f);
            run.Feed("Select");
            run.Wait(6f);
            Assert.Equal(2, Engine.CurrentScene);
            run.Feed("Escape");
            run.Wait(4f);
            Assert.Equal(1, Engine.CurrentScene);
            // The earlier death does not carry over: the returned sortie is DONE.
            AtHome(s => Assert.Equal((int)SortieManager.enumBattleResult.DONE, s.GetLastResult()));
        }

        [Fact]
        public void B2_UpThrusts_AndLeftTurnsTheShip()
        {
            using var run = Battle.Open();
            Transform ship = Battle.Ship.transform;
            run.Hold("Up", 1f);
            Assert.True(ship.position.y > 5f);
            // Straight-up thrust leaves x at 0 to one decimal.
            Assert.Equal(0f, ship.position.x, 1);
            run.Hold("Left", 0.5f);
            float heading = ship.eulerAngles.z;
            // Holding Left for 0.5 s turns the heading to between 20 and 180 degrees. Thrust after
            // that carries the ship to negative x.
            Assert.InRange(heading, 20f, 180f);
            run.Hold("Up", 1f);
            Assert.True(ship.position.x < -1f);
            run.Hold("Down", 2f);
            // Holding Down for 2 s must bring the speed below 10.
            Assert.True(ship.GetComponent<Rigidbody>().linearVelocity.magnitude < 10f);
            // An 'Up void' frame between two Up frames must still leave thrust above zero.
            run.Feed("Up", "Up void", "Up");
            Assert.True(ship.GetComponent<ThrustMotor>().GetThrust() > 0f);
        }

        [Fact]
        public void B5_HitsLowerLifeByTheDefences_AndAScapegoatTakesThem()
        {
            using var run = Battle.Open();
            LifeManager life = Battle.Ship.GetComponent<LifeManager>();
            DamageDetector body = Battle.Ship.transform.Find("ShipBody").GetComponent<DamageDetector>();
            // A hit at (0, 21) costs 10 of the 100 life; one at (0, 0.5) costs nothing.
            body.HitRadius(new Vector3(0f, 21f, 0f));
            Assert.Equal(0.9f, life.GetLifeRate(), 3);
            body.HitRadius(new Vector3(0f, 0.5f, 0f));
            Assert.Equal(0.9f, life.GetLifeRate(), 3);
            body.HitBlast(new Vector3(11f, 0f, 0f), 1);
            // A blast costs 5 life per second, so one frame costs 5 x deltaTime out of 100.
            Assert.Equal(0.9f - 5f * Time.deltaTime / 100f, life.GetLifeRate(), 3);

            GameObject enemy = Battle.Wake(26, new Vector2(0f, 200f));
            run.Wait(0.5f);
            DamageDetector shield = enemy.transform.Find("A26").GetComponent<DamageDetector>();
            LifeManager enemyLife = enemy.GetComponent<LifeManager>();
            // With a scapegoat at 0.25, the hit at 21 leaves the ship untouched and takes 20 of
            // the enemy's 30 life. The hit with the extra arguments costs the ship 4.625 of 100.
            body.SetScapegoat(shield, 0.25f);
            float before = life.GetLifeRate();
            body.HitRadius(new Vector3(0f, 21f, 0f));
            Assert.Equal(before, life.GetLifeRate(), 3);
            Assert.Equal(1f - 20f / 30f, enemyLife.GetLifeRate(), 3);
            body.HitRadius(new Vector3(0f, 41f, 0f), 0, true);
            Assert.Equal(before - 4.625f / 100f, life.GetLifeRate(), 3);
        }

        [Fact]
        public void B5_LifeRunsThroughItsPhases_WithTheirMessages()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(26, new Vector2(0f, 200f));
            run.Wait(0.5f);
            LifeManager life = enemy.GetComponent<LifeManager>();
            DamageDetector body = enemy.transform.Find("A26").GetComponent<DamageDetector>();
            // Hits of 20, 3.5 and 6 walk enemy 26 through NORMAL, CRITICAL and ENDING; in CRITICAL
            // its attack mode turns to ESCAPE.
            body.HitRadius(new Vector3(0f, 20f, 0f));
            run.Feed("");
            Assert.Equal(LifeManager.enumLifePhase.NORMAL, life.RefLifePhase());
            body.HitRadius(new Vector3(0f, 3.5f, 0f));
            run.Feed("");
            Assert.Equal(LifeManager.enumLifePhase.CRITICAL, life.RefLifePhase());
            Assert.Equal(EnemyNavigator.enumEnemyNavigateMode.ESCAPE, Host.Field(enemy.GetComponent<EnemyA26Controller>(), "itsAttackMode"));
            body.HitRadius(new Vector3(0f, 6f, 0f));
            run.Feed("", "");
            Assert.Equal(LifeManager.enumLifePhase.ENDING, life.RefLifePhase());
            // The last hit destroys the enemy and leaves an Explosion clone carrying an
            // EffectCleaner.
            body.HitRadius(new Vector3(0f, 10f, 0f));
            run.Feed("", "", "");
            Assert.True(enemy == null);
            Assert.Contains(GameRun.FindAll<EffectCleaner>(), e => e.name == "Explosion(Clone)");
        }

        [Fact]
        public void B9_AKilledEnemysWreckIsCaught_ShownOnTheConsole_AndCarriedHome()
        {
            using var run = Battle.Open();
            // Enemy 58 is woken 4 units ahead, inside the ship's catch radius of 10, and with
            // release rate 1 it leaves a wreck.
            GameObject enemy = Battle.Wake(58, new Vector2(0f, 4f));
            run.Wait(0.5f);
            enemy.transform.Find("Wreck").GetComponent<WreckReleaser>().SetReleaseRate(1f);
            enemy.GetComponent<LifeManager>().SelfDestroy();
            run.Wait(2f);
            Assert.True(GameRun.Find<Button>("WreckButton").interactable);
            // One caught wreck makes the first wreck button interactable and is counted by
            // WreckCollector.
            Assert.Equal(1, (int)Host.Field(Battle.Ship.GetComponent<WreckCollector>(), "itsWreckCount"));
            run.Feed("Escape");
            run.Wait(4f);
            Assert.Equal(1, Engine.CurrentScene);
            // Going home prints the count and stores one wreck of id 58 in the armament status.
            Assert.True(run.Printed("WreckCount 1"));
            Assert.True(run.Printed("Catalog SetOccurrence 58"));
            Assert.Equal(1, Holder.RefArmamentStatus().GetWreckCount(58));
        }

        [Fact]
        public void B9_AWreckLeftOutOfRangeIsNotCaught_AndAThrownOneGoesBack()
        {
            using var run = Battle.Open();
            // At 40 units ahead, outside the catch radius, the wreck stays in the field and the
            // button stays off.
            GameObject enemy = Battle.Wake(58, new Vector2(0f, 40f));
            run.Wait(0.5f);
            enemy.transform.Find("Wreck").GetComponent<WreckReleaser>().SetReleaseRate(1f);
            enemy.GetComponent<LifeManager>().SelfDestroy();
            run.Wait(2f);
            Assert.NotNull(GameRun.Find<EnemyWreckController>());
            Assert.False(GameRun.Find<Button>("WreckButton").interactable);
            // Moving the ship onto the wreck catches it.
            Battle.Ship.transform.position = GameRun.Find<EnemyWreckController>().transform.position;
            run.Wait(0.5f);
            Assert.True(GameRun.Find<Button>("WreckButton").interactable);
            // Clicking the button throws the wreck back: the count returns to 0 and the wreck is
            // in the field again.
            run.Feed("click WreckDisplay0/WreckButton");
            run.Wait(1f);
            Assert.Equal(0, (int)Host.Field(Battle.Ship.GetComponent<WreckCollector>(), "itsWreckCount"));
            Assert.NotNull(GameRun.Find<EnemyWreckController>());
        }

        [Fact]
        public void B10_AWarheadBlastsWhenSomethingComesNear_OrWhenItsLifetimeEnds()
        {
            using var run = Battle.Open();
            GameObject enemy = Battle.Wake(10, new Vector2(0f, 200f));
            run.Wait(0.5f);
            WarheadAction warhead = enemy.GetComponentInChildren<WarheadAction>();
            // Once unlocked, the fuse does not blow on its own within 1.5 s. Enemy 26, woken 10
            // units away, sets it off.
            warhead.UnlockFuse();
            run.Wait(1.5f);
            Assert.NotNull(enemy);
            Battle.Wake(26, new Vector2(0f, 210f));
            run.Wait(1f);
            Assert.True(enemy == null);
            Assert.NotNull(warhead);
            // The warhead outlives its carrier and is moved under the enemy space.
            Assert.Equal(BattleFieldController.itsEnemySpace, warhead.transform.parent);

            GameObject other = Battle.Wake(14, new Vector2(200f, 0f));
            run.Wait(0.5f);
            WarheadAction second = other.GetComponentInChildren<WarheadAction>();
            // SelfFire(0.3) blows the second warhead after its time: the carrier is still there at
            // 0.2 s and gone by 0.7 s.
            second.SelfFire(0.3f);
            run.Wait(0.2f);
            Assert.NotNull(other);
            run.Wait(0.5f);
            Assert.True(other == null);
            Assert.NotNull(second);
            run.Feed("Escape");
            run.Wait(3f);
            // The detached warhead is gone after the ship leaves the field.
            Assert.True(second == null);
        }

        [Fact]
        public void B10_ABurstRockScattersStones()
        {
            using var run = Battle.Open(h => h.RefSortieStatus().SetCurrentArea(0));
            GameObject[] obstacles = (GameObject[])Host.Field(GameRun.Find<EnemyMother>(), "itsObstacles");
            // Obstacle 1 of EnemyMother's table, placed at (0, 60) in area 0.
            GameObject rock = Object.Instantiate(obstacles[1], new Vector3(0f, 60f, 0f), Quaternion.identity, BattleFieldController.itsEnemySpace);
            run.Wait(0.5f);
            rock.GetComponent<LifeManager>().SelfDestroy();
            run.Wait(2f);
            int stones = System.Array.FindAll(GameRun.FindAll<ObstacleRockController>(), r => r.name.Contains("Stone")).Length;
            // At least one rock named Stone must exist 2 s after the rock is destroyed. The
            // message lists every rock name found.
            Assert.True(stones >= 1, string.Join(",", System.Array.ConvertAll(GameRun.FindAll<ObstacleRockController>(), r => r.name)));
        }

        [Fact]
        public void B11_TheHudShowsLifeNavigationTheHomePointerAndTheLog()
        {
            using var run = Battle.Open();
            Assert.Equal("100", GameRun.Find<TextMeshProUGUI>("LifeValue").text);
            // NavInfo starts with x.0 y.0 r.0 at the home point. After the move to y = 300 it
            // starts with x.0 y.3000, ten times the position.
            Assert.StartsWith("x.0  y.0  r.0", GameRun.Find<TextMeshProUGUI>("NavInfo").text);
            Assert.True(run.Printed("battle log: Ready"));
            Assert.NotNull(GameRun.Named("RadarPlane"));
            Battle.Ship.transform.position = new Vector3(0f, 300f, 0f);
            run.Wait(0.5f);
            Assert.NotNull(GameRun.Named("HomePointer"));
            // Away from home, the pointer is present and HomeMark is no longer found by name.
            Assert.Null(GameRun.Named("HomeMark"));
            Assert.StartsWith("x.0  y.3000", GameRun.Find<TextMeshProUGUI>("NavInfo").text);
            // A hit at (0, 159) brings life from 100 to 21 and turns LifeStatus yellow.
            Battle.Ship.transform.Find("ShipBody").GetComponent<DamageDetector>().HitRadius(new Vector3(0f, 159f, 0f));
            run.Wait(0.5f);
            Assert.Equal("21", GameRun.Find<TextMeshProUGUI>("LifeValue").text);
            // Color stores its floats as given, so 255 is compared as 255, not as 1.
            Assert.Equal(new Color(255, 255, 0), GameRun.Find<Image>("LifeStatus").color);
            AudioSource alarm = GameRun.Named("Console2").GetComponent<AudioSource>();
            // After DisplayStop, the alarm must not play in any of 30 frames, even with life low.
            GameRun.Find<PlayerStatusDisplay>().DisplayStop();
            run.Wait(0.4f);
            bool rings = false;
            for (int i = 0; i < 30; i++) { run.Feed(""); rings |= alarm.isPlaying; }
            Assert.False(rings);
        }
    }
}
