// EnemyMother's tables: a prefab for each enemy id that the fields deploy, holding that id's controller and the
// common parts (rigidbody, thrust motor, sentry, navigator, gunner or arm switcher, life, a body child with its
// damage detector, radar blip, wreck releaser), the children and docked parts that its code finds by name, and an
// armament. Obstacles likewise. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Host;

namespace Example
{
    public static class Enemies
    {
        /// <summary>
        /// Layer numbers that match the names Host.Setup gives from 8 up: 10 EnemyBody, 11
        /// EnemyBodyS, 13 Obstacle, 14 Wreck.
        /// </summary>
        public const int Body = 10, BodyS = 11, Obstacle = 13, WreckLayer = 14;

        /// <summary>
        /// How an enemy fires: None leaves its armament null, Gunner adds an EnemyGunner and
        /// Switcher adds an EnemyArmSwitcher. It also chooses the fallback armament in ArmamentFor.
        /// </summary>
        enum Arms { None, Gunner, Switcher }

        // id, controller, body name, what fires its armament, the armament it carries (0: none)
        static readonly (int id, Type controller, string body, Arms arms, int armament)[] itsTable =
        {
            (0, typeof(EnemyT00Controller), "T00", Arms.None, 0),
            (1, typeof(EnemyA01Controller), "A01", Arms.Gunner, 1),
            (2, typeof(EnemyX02Controller), "X02", Arms.Gunner, 66),
            (3, typeof(EnemyX03Controller), "X03", Arms.Switcher, 3),
            (7, typeof(EnemyX07Controller), "X07", Arms.Switcher, 7),
            (9, typeof(EnemyD09Controller), "D09", Arms.Switcher, 9),
            (10, typeof(EnemyM10Controller), "M10", Arms.Switcher, 10),
            (12, typeof(EnemyG12aController), "G12a", Arms.Switcher, 12),
            (14, typeof(EnemyM14Controller), "M14", Arms.Switcher, 14),
            (15, typeof(EnemyX15Controller), "X15", Arms.Switcher, 15),
            (16, typeof(EnemyE16Controller), "E16", Arms.Switcher, 70),
            (17, typeof(EnemyA17Controller), "A17", Arms.Gunner, 17),
            (19, typeof(EnemyM19aController), "M19", Arms.Switcher, 19),
            (21, typeof(EnemyX21Controller), "X21", Arms.Switcher, 21),
            (22, typeof(EnemyA22Controller), "A22", Arms.Gunner, 1),
            (24, typeof(EnemyX24Controller), "X24", Arms.Gunner, 24),
            (26, typeof(EnemyA26Controller), "A26", Arms.Gunner, 1),
            (29, typeof(EnemyM29aController), "M29a", Arms.None, 0),
            (30, typeof(EnemyM30Controller), "M30", Arms.Gunner, 30),
            (31, typeof(EnemyB31Controller), "B31", Arms.Gunner, 1),
            (32, typeof(EnemyF32Controller), "F32", Arms.Gunner, 32),
            (33, typeof(EnemyF33Controller), "F33", Arms.Gunner, 33),
            (35, typeof(EnemyG35Controller), "G35", Arms.Switcher, 35),
            (38, typeof(EnemyX38aController), "X38a", Arms.Gunner, 38),
            (40, typeof(EnemyF40Controller), "F40", Arms.Gunner, 40),
            (41, typeof(EnemyD41Controller), "D41", Arms.Switcher, 41),
            (43, typeof(EnemyA43Controller), "A43", Arms.Gunner, 43),
            (46, typeof(EnemyD46Controller), "D46", Arms.Switcher, 46),
            (47, typeof(EnemyD47aController), "D47a", Arms.None, 0),
            (48, typeof(EnemyX48Controller), "X48", Arms.Gunner, 66),
            (52, typeof(EnemyF52Controller), "F52", Arms.Gunner, 52),
            (53, typeof(EnemyD53Controller), "D53", Arms.Switcher, 53),
            (54, typeof(EnemyX54Controller), "X54", Arms.Switcher, 55),
            (55, typeof(EnemyM55Controller), "M55", Arms.Switcher, 55),
            (58, typeof(EnemyA58Controller), "A58", Arms.Gunner, 58),
            (59, typeof(EnemyA59Controller), "A59", Arms.Gunner, 59),
            (60, typeof(EnemyD60Controller), "D60", Arms.Switcher, 60),
            (61, typeof(EnemyA61Controller), "A61", Arms.Gunner, 61),
            (63, typeof(EnemyE63Controller), "E63", Arms.Switcher, 63),
            (65, typeof(EnemyE65Controller), "E65", Arms.Gunner, 67),
            (66, typeof(EnemyX66aController), "X66a", Arms.None, 0),
            (67, typeof(EnemyA67aController), "A67a", Arms.None, 0),
            (70, typeof(EnemyX70aController), "X70a", Arms.Switcher, 70),
            (72, typeof(EnemyF72Controller), "F72", Arms.Gunner, 72),
            (73, typeof(EnemyX73Controller), "X73", Arms.Gunner, 1),
            (74, typeof(EnemyX74aController), "X74a", Arms.Gunner, 74),
            (77, typeof(EnemyB77Controller), "B77", Arms.Switcher, 15),
            (80, typeof(EnemyA80Controller), "A80", Arms.Gunner, 80),
            (81, typeof(EnemyX81Controller), "X81", Arms.Gunner, 81),
            (84, typeof(EnemyB84Controller), "B84", Arms.Gunner, 84),
            (85, typeof(EnemyD85Controller), "D85", Arms.Switcher, 85),
            (86, typeof(EnemyX86Controller), "X86", Arms.Gunner, 86),
            (87, typeof(EnemyX87Controller), "X87", Arms.Gunner, 87),
            (88, typeof(EnemyD88Controller), "D88", Arms.Switcher, 88),
            (89, typeof(EnemyD89Controller), "D89", Arms.Switcher, 89),
            (93, typeof(EnemyX93Controller), "X93", Arms.Switcher, 93),
            (94, typeof(EnemyE94Controller), "E94", Arms.Switcher, 94),
            (95, typeof(EnemyD95Controller), "D95", Arms.Switcher, 95),
            (98, typeof(EnemyX98Controller), "X98", Arms.Gunner, 98),
            (99, typeof(EnemyX99Controller), "X99", Arms.Switcher, 99),
        };

        /// <summary>
        /// Enemies that have a jointed motor. Enemy builds that motor's parts from itsMotorParts
        /// and adds a PlayerDistanceTest2 along with the motor.
        /// </summary>
        static readonly Dictionary<Type, Type> itsMotors = new Dictionary<Type, Type>
        {
            [typeof(EnemyD46Controller)] = typeof(D46BladeMotor), [typeof(EnemyD53Controller)] = typeof(D53FlapMotor),
            [typeof(EnemyD88Controller)] = typeof(D88BladeMotor), [typeof(EnemyD89Controller)] = typeof(D89HeadMotor),
            [typeof(EnemyD95Controller)] = typeof(D95HammerMotor), [typeof(EnemyG12aController)] = typeof(G12DomeMotor),
            [typeof(EnemyG35Controller)] = typeof(G35DomeMotor), [typeof(EnemyX02Controller)] = typeof(X02DoorMotor),
            [typeof(EnemyX03Controller)] = typeof(X03BallMotor), [typeof(EnemyX21Controller)] = typeof(X21RingMotor),
            [typeof(EnemyX48Controller)] = typeof(X48StemMotor), [typeof(EnemyX54Controller)] = typeof(X54SideMotor),
            [typeof(EnemyX66aController)] = typeof(X66aBodyMotor), [typeof(EnemyX99Controller)] = typeof(X99RimMotor),
        };

        // The jointed parts that a motor moves: body child -> joint -> part.
        static readonly Dictionary<Type, string[]> itsMotorParts = new Dictionary<Type, string[]>
        {
            [typeof(D46BladeMotor)] = new[] { "Joint1/D46Blade1", "Joint2/D46Blade2" },
            [typeof(D53FlapMotor)] = new[] { "Joint1/D53Flap1", "Joint2/D53Flap2", "Joint3/D53Flap3", "Joint4/D53Flap4" },
            [typeof(D88BladeMotor)] = new[] { "Joint1/D88BladeU", "Joint2/D88BladeD" },
            [typeof(D89HeadMotor)] = new[] { "Joint1/D89Head", "Joint2/D89Bottom" },
            [typeof(D95HammerMotor)] = new[] { "Joint1/D95Hammer1", "Joint2/D95Hammer2", "Joint3/D95Hammer3", "Joint4/D95Hammer4" },
            [typeof(G12DomeMotor)] = new[] { "Joint1/G12Dome1", "Joint2/G12Dome2", "Joint3/G12Dome3", "Joint4/G12Dome4", "Joint5/G12Dome5", "Joint6/G12Dome6", "Joint7/G12Dome7", "Joint8/G12Dome8", "G12Body" },
            [typeof(G35DomeMotor)] = new[] { "Joint1/G35Dome1", "Joint2/G35Dome2", "Joint3/G35Dome3", "Joint4/G35Dome4" },
            [typeof(X02DoorMotor)] = new[] { "Joint1/X02Door1", "Joint2/X02Door2", "Joint3/X02Door3", "Joint4/X02Door4", "Joint5/X02Door5", "Joint6/X02Door6", "Joint7/X02Gun" },
            [typeof(X03BallMotor)] = new[] { "Joint1/X03Ball1", "Joint2/X03Ball2", "Joint3/X03Ball3" },
            [typeof(X21RingMotor)] = new[] { "Joint/X21Ring", "X21Body" },
            [typeof(X48StemMotor)] = new[] { "Joint/X48Stem" },
            [typeof(X54SideMotor)] = new[] { "Joint1/X54Side1", "Joint2/X54Side2", "Joint3/X54Side3", "Joint4/X54Side4" },
            [typeof(X66aBodyMotor)] = new[] { "Joint/X66Core" },
            [typeof(X99RimMotor)] = new[] { "Joint/X99Wheel" },
        };

        // The enemies whose controllers arm or fire a warhead, and the warhead each carries.
        static readonly Dictionary<Type, Type> itsWarheads = new Dictionary<Type, Type>
        {
            [typeof(EnemyM10Controller)] = typeof(BombBarrelBodyAction), [typeof(EnemyM14Controller)] = typeof(BombCornetAction),
            [typeof(EnemyM19bController)] = typeof(BombClusterAction), [typeof(EnemyM29aController)] = typeof(BombBarrelHeadAction),
            [typeof(EnemyM29bController)] = typeof(BombFisherAction), [typeof(EnemyM55Controller)] = typeof(BombMushroomAction),
            [typeof(EnemyX86Controller)] = typeof(BombStarmineAction), [typeof(EnemyX99Controller)] = typeof(BombSurpriseAction),
        };

        /// <summary>
        /// Table sets this before it builds any enemy, because each enemy's LifeManager takes it as
        /// its explosion.
        /// </summary>
        public static GameObject Explosion;

        /// <summary>EnemyMother's table of 100 enemy prefabs.</summary>
        public static GameObject[] Table()
        {
            Explosion = Scene1.Effect("Explosion");
            // Slots whose id has no row in itsTable stay null, and each id must be below 100.
            var table = new GameObject[100];
            // The prefab name drops the trailing a of the body name: "G12a" gives "EnemyG12" and
            // "X66a" gives "EnemyX66", while the body child keeps "G12a".
            foreach (var e in itsTable) table[e.id] = Enemy("Enemy" + e.body.TrimEnd('a'), e.controller, e.body, e.arms, e.armament, null);
            return table;
        }

        /// <summary>
        /// Builds a free prefab when host is null, or else a part docked under host. The body and
        /// common parts come first, then the named and motor parts, and the controller last, with
        /// its fields set right after it is added.
        /// </summary>
        static GameObject Enemy(string name, Type controller, string body, Arms arms, int armament, Transform host)
        {
            GameObject e = host == null ? Prefab(name) : Make(name, host);
            // Docked parts go on EnemyBodyS and are kinematic, so they move with their host.
            e.layer = host == null ? Body : BodyS;
            e.tag = "EnemyBody";
            Rigidbody rb = e.AddComponent<Rigidbody>();
            rb.linearDamping = 0.5f;
            rb.angularDamping = 3f;
            rb.isKinematic = host != null;
            // The body child carries the collider and the damage detector. Its kinematic rigidbody
            // has no LifeManager, so Contacts.Root charges its contacts to the enemy object's
            // rigidbody.
            GameObject bodyObject = Make(body, e.transform, typeof(Rigidbody), typeof(Collider), typeof(DamageDetector), typeof(MeshFilter), typeof(MeshRenderer));
            bodyObject.GetComponent<MeshFilter>().mesh = new Mesh();
            bodyObject.layer = e.layer;
            bodyObject.GetComponent<Rigidbody>().isKinematic = true;
            // Contacts treats this radius as a sphere of 2 units for contacts between bodies.
            bodyObject.GetComponent<Collider>().radius = 2f;
            Armaments.Defences(bodyObject.GetComponent<DamageDetector>(), true, 1f, 1f);
            Make("RadarBlip", e.transform, typeof(SpriteRenderer), typeof(RadarBlipMotor));
            // Only free enemies release a wreck; docked parts get none.
            if (host == null) SF(Make("Wreck", e.transform).AddComponent<WreckReleaser>(), "itsReleaseRate", 0.5f);
            Thrust(e, bodyObject, 25f, 20f, 2f);
            e.AddComponent<EnemySentry>();
            e.AddComponent<EnemyNavigator>();
            if (arms == Arms.Gunner) e.AddComponent<EnemyGunner>();
            if (arms == Arms.Switcher) e.AddComponent<EnemyArmSwitcher>();
            // 30 life, 10 repair, and the shared Explosion.
            SF(Life(e, 30f, 10f, Explosion), "isImpactMessage", true);
            if (host != null) e.AddComponent<DockingController>();
            Parts(e, controller, bodyObject);
            if (itsMotors.TryGetValue(controller, out Type motorType))
            {
                // Path makes any joint or part missing under the body, so every part that the
                // motor moves exists before the motor is added.
                foreach (string path in itsMotorParts[motorType]) Path(bodyObject.transform, path);
                e.AddComponent<PlayerDistanceTest2>();
                e.AddComponent(motorType);
            }
            EnemyController c = (EnemyController)e.AddComponent(controller);
            // Null for an unarmed enemy.
            SF(c, "itsArmament", ArmamentFor(armament, arms));
            SF(c, "itsArmamentOffset", 1f);
            SF(c, "itsSize", 4f);
            // EnemyM19bController and EnemyM29bController are not in itsTable. They reach this
            // point only as docked parts of M19a and M29a, and take their warheads here.
            if (itsWarheads.TryGetValue(controller, out Type warhead)) SF(c, "itsWarhead", Armaments.Warhead(warhead));
            switch (c)
            {
                case EnemyM29aController m29:
                    SF(m29, "itsReleaseEffect", Scene1.Effect("M29Release"));
                    break;
                case EnemyX02Controller x02:
                    SF(x02, "itsGoawayEffectPrefab", Warp());
                    break;
                case EnemyX66aController x66:
                    // X66a builds its own gun prefab and a second X02 prefab as its minion. Both
                    // are free enemies with wrecks, not docked parts.
                    SF(x66, "itsGunPrefab", Enemy("EnemyX66b", typeof(EnemyX66bController), "X66b", Arms.Gunner, 66, null));
                    SF(x66, "itsMinionPrefab", Enemy("EnemyX02", typeof(EnemyX02Controller), "X02", Arms.Gunner, 66, null));
                    // Each Warp call makes a separate warp prefab, so X66a and each X02 hold their
                    // own.
                    SF(x66, "itsGoawayEffectPrefab", Warp());
                    break;
            }
            return e;
        }

        /// <summary>The enemy's own armament where one with its id exists and its trigger fits, else a common one.</summary>
        static GameObject ArmamentFor(int preferred, Arms arms)
        {
            // Unarmed enemies carry no armament.
            if (arms == Arms.None) return null;
            GameObject p = Armaments.Get(preferred);
            // A switcher takes its own armament whenever one exists, and a gunner takes it only
            // when its w is zero or more. If X02's preferred 66 had a w of -1, X02 would get
            // armament 1. When the preferred armament is missing, a gunner gets 1 and a switcher
            // gets 60.
            if (p && (arms == Arms.Switcher || 0f <= p.GetComponent<ArmamentAction>().GetActionRange().w)) return p;
            return Armaments.Get(arms == Arms.Gunner ? 1 : 60);
        }

        static Transform Path(Transform root, string path)
        {
            Transform t = root;
            // Reuses children that exist and makes each missing step with a collider.
            // "Joint1/D46Blade1" finds or makes Joint1 under root, then D46Blade1 under it, and
            // returns D46Blade1.
            foreach (string part in path.Split('/')) t = t.Find(part) ?? Make(part, t, typeof(Collider)).transform;
            return t;
        }

        /// <summary>The children and docked parts that a controller finds by name.</summary>
        static void Parts(GameObject e, Type controller, GameObject body)
        {
            Transform t = e.transform;
            // the index-th of a host's count docked parts, on a ring around the host, clear of its body and of each other
            void Docked(string name, Type partController, string partBody, Arms arms, int armament, int index, int count) =>
                Enemy(name, partController, partBody, arms, armament, t).transform.localPosition = Quaternion.Euler(0f, 0f, 360f * index / count) * Vector3.up * 6f;
            // Matches by the type's simple name. Only host controllers have cases, and the parts
            // they dock have none, so docking goes one level deep.
            switch (controller.Name)
            {
                case nameof(EnemyA67aController):
                    Docked("EnemyA67bL", typeof(EnemyA67bController), "A67b", Arms.Gunner, 67, 0, 2);
                    Docked("EnemyA67bR", typeof(EnemyA67bController), "A67b", Arms.Gunner, 67, 1, 2);
                    break;
                case nameof(EnemyD47aController):
                    for (int i = 1; i <= 5; i++) Docked("EnemyD47b" + i, typeof(EnemyD47bController), "D47b", Arms.Switcher, 47, i - 1, 5);
                    break;
                case nameof(EnemyM19aController):
                    // These docked parts share the "M19" body name with their host and are built
                    // unarmed.
                    for (int i = 1; i <= 6; i++) Docked("EnemyM19b" + i, typeof(EnemyM19bController), "M19", Arms.None, 0, i - 1, 6);
                    break;
                case nameof(EnemyM29aController):
                    Docked("EnemyM29b", typeof(EnemyM29bController), "M29b", Arms.Switcher, 29, 0, 1);
                    break;
                case nameof(EnemyG12aController):
                    for (int i = 1; i <= 8; i++) Docked("EnemyG12b" + i, typeof(EnemyG12bController), "G12b", Arms.Gunner, 12, i - 1, 8);
                    break;
                case nameof(EnemyX70aController):
                    for (int i = 1; i <= 4; i++) Docked("EnemyX70b" + i, typeof(EnemyX70bController), "X70b", Arms.None, 0, i - 1, 4);
                    break;
                case nameof(EnemyX74aController):
                    Docked("EnemyX74bL", typeof(EnemyX74bController), "X74b", Arms.Gunner, 74, 0, 2);
                    Docked("EnemyX74bR", typeof(EnemyX74bController), "X74b", Arms.Gunner, 74, 1, 2);
                    break;
                case nameof(EnemyX38aController):
                    // Five b links and one c end follow. The c end uses EnemyX38bController with
                    // its own "X38c" body.
                    Path(body.transform, "X38BodyA");
                    Path(body.transform, "X38LinkA");
                    for (int i = 1; i <= 5; i++)
                    {
                        Transform b = Enemy("EnemyX38b" + i, typeof(EnemyX38bController), "X38b", Arms.Gunner, 38, t).transform;
                        // Find("X38b") gets the docked part's body child, which Enemy names after
                        // its body argument.
                        Path(b.Find("X38b"), "X38BodyB");
                        Path(b.Find("X38b"), "X38LinkB");
                    }
                    Path(Enemy("EnemyX38c", typeof(EnemyX38bController), "X38c", Arms.Gunner, 38, t).transform.Find("X38c"), "X38BodyC");
                    break;
                case nameof(EnemyE94Controller):
                    // E94 alone catches wrecks, within a radius of 10.
                    SF(e.AddComponent<WreckCatcher>(), "itsRadius", 10f);
                    break;
            }
        }

        static GameObject Warp()
        {
            GameObject w = Prefab("WarpEffect", typeof(SpriteRenderer), typeof(AudioSource), typeof(WandererWarpAction));
            Quiet(w.GetComponent<AudioSource>(), "Warp", 0.5f);
            return w;
        }

        /// <summary>The obstacles that the fields deploy by index: target, rock (it bursts into stones), sign, spectre.</summary>
        public static GameObject[] Obstacles()
        {
            // Stone comes first, because the rock explosion holds it as the piece it scatters.
            GameObject stone = ObstacleBody("Stone", typeof(ObstacleRockController), 1f);
            GameObject rockExplosion = Prefab("RockExplosion");
            SF(rockExplosion.AddComponent<RockExplosionAction>(), "itsStone", stone);
            GameObject rock = ObstacleBody("Rock", typeof(ObstacleRockController), 4f);
            // Replaces the null explosion that Life gave the rock.
            SF(rock.GetComponent<LifeManager>(), "itsExplosion", rockExplosion);
            GameObject sign = ObstacleBody("HsSign", typeof(ObstacleHsSignController), 2f);
            // The sign's light hangs under the RadarBlip that ObstacleBody made.
            Make("SubLight", sign.transform.Find("RadarBlip"), typeof(Light));
            // Index 4 is left null.
            return new[] { ObstacleBody("Target", typeof(ObstacleTargetController), 3f), rock, sign, ObstacleBody("Spectre", typeof(ObstacleSpectreController), 3f), null };
        }

        static GameObject ObstacleBody(string name, Type controller, float size)
        {
            // Size serves as both the collider radius and the controller's itsSize, so a rock of 4
            // also has a contact sphere of 4.
            GameObject o = Prefab("Obstacle" + name, typeof(Rigidbody));
            o.layer = Obstacle;
            o.tag = "ObstacleBody";
            o.GetComponent<Rigidbody>().linearDamping = 1f;
            GameObject body = Make(name + "Body", o.transform, typeof(Rigidbody), typeof(Collider), typeof(DamageDetector));
            body.layer = Obstacle;
            body.GetComponent<Rigidbody>().isKinematic = true;
            body.GetComponent<Collider>().radius = size;
            Armaments.Defences(body.GetComponent<DamageDetector>(), true);
            // Set after Defences, so this impact defence overrides the one Defences gave.
            SF(body.GetComponent<DamageDetector>(), "itsImpactDefenceB", 30f);
            Make("RadarBlip", o.transform, typeof(SpriteRenderer));
            // No speed or thrust of its own; it turns at up to 0.5 radians a second.
            Thrust(o, body, 0f, 0f, 0.5f);
            Life(o, 20f);
            SF(o.AddComponent(controller), "itsSize", size);
            return o;
        }
    }
}
