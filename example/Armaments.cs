// The armament prefabs of ArmamentStore: one for each armament id that has an Arm*Action class, holding the
// children, emitters, damage scripts, audio and line renderers that its code finds, and the shells, shields and
// warheads that it instantiates. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Host;

namespace Example
{
    public static class Armaments
    {
        /// <summary>
        /// This holds every concrete type that derives, directly or not, from ArmamentAction in the
        /// assembly that declares ArmamentAction. It is found by reflection once, when the class is
        /// first used. Get builds one prefab per entry.
        /// </summary>
        public static readonly Type[] Actions = System.Array.FindAll(typeof(ArmamentAction).Assembly.GetTypes(),
            t => t.IsSubclassOf(typeof(ArmamentAction)) && !t.IsAbstract);

        /// <summary>
        /// This maps each armament id to its prefab. It is null until the first Get, and it is
        /// refilled whenever the probe in Get finds the old prefabs gone.
        /// </summary>
        static Dictionary<int, GameObject> itsPrefabs;

        /// <summary>The armament prefabs of this scene by id (made once per scene).</summary>
        public static GameObject Get(int id)
        {
            // The cache is rebuilt when it has never been filled, is empty, or its entry for id 1
            // no longer exists. Unity's implicit bool turns false once an object is destroyed,
            // such as after a scene change. Because id 1 is the probe, an armament reporting id 1
            // must be among those built.
            if (itsPrefabs == null || itsPrefabs.Count == 0 || !itsPrefabs[1])
            {
                // A fresh dictionary is made, and every type in Actions is built again into a new
                // prefab.
                itsPrefabs = new Dictionary<int, GameObject>();
                foreach (Type type in Actions)
                {
                    GameObject armament = Armament(type);
                    // The key is whatever the prefab's own action component reports, not a
                    // position in Actions. Two types reporting the same id leave only the one
                    // built later. Armament always attaches the action component, so GetComponent
                    // finds it.
                    itsPrefabs[armament.GetComponent<ArmamentAction>().GetArmamentId()] = armament;
                }
            }
            // An id that no built armament reports yields null rather than throwing.
            return itsPrefabs.TryGetValue(id, out GameObject prefab) ? prefab : null;
        }

        /// <summary>The prefab of the store, its 100 slots holding the armament prefabs.</summary>
        public static GameObject StorePrefab()
        {
            GameObject store = Prefab("ArmamentStore");
            // Each slot i from 0 to 99 holds Get(i). Slots whose index no armament reports stay
            // null. The first call to Get here builds the whole cache.
            SF(store.AddComponent<ArmamentStore>(), "itsArmaments", Array(100, i => Get(i)));
            return store;
        }

        // ---- parts ------------------------------------------------------------------------------------------

        static AudioSource Audio(GameObject g, float seconds = 0.5f) => Quiet(g.AddComponent<AudioSource>(), g.name, seconds);

        /// <summary>
        /// Looping sound: the AudioSource with a 1 s silent clip is added before LoopAudio, so it
        /// is already present on the object when LoopAudio is added.
        /// </summary>
        static LoopAudio Loop(GameObject g)
        {
            Audio(g, 1f);
            return g.AddComponent<LoopAudio>();
        }

        /// <summary>A particle emitter (not playing until fired), with the scripts that handle its hits.</summary>
        public static GameObject Emitter(Transform parent, string name, params Type[] scripts)
        {
            // The emitter sits 0.5 units above its parent's origin.
            GameObject g = Make(name, parent, new Vector3(0f, 0.5f, 0f), typeof(ParticleSystem));
            // The main module is a struct handle. Setting its properties writes through to the
            // particle system, so no assignment back is needed.
            var main = g.GetComponent<ParticleSystem>().main;
            main.playOnAwake = false;
            main.duration = 0.3f;
            main.startLifetimeMultiplier = 0.5f;
            // A single burst of 10 particles at time 0 fills burst slot 0. With a 0.3 s duration
            // and 0.5 s lifetime, one firing shows one short puff.
            g.GetComponent<ParticleSystem>().emission.SetBurst(0, new ParticleSystem.Burst(0f, 10));
            // Hit scripts are added after the ParticleSystem, in the order given.
            foreach (Type t in scripts) g.AddComponent(t);
            return g;
        }

        static GameObject Radius(Transform parent, string name, float power, params Type[] more)
        {
            // RadiusDamage comes first in the list, so it exists before any extra script such as
            // ParticleEmitterMotor is added. Its power is then set on that component.
            GameObject g = Emitter(parent, name, [typeof(RadiusDamage), .. more]);
            SF(g.GetComponent<RadiusDamage>(), "itsPower", power);
            return g;
        }

        static GameObject Composite(Transform parent, string name, float radius, float blast, params Type[] more)
        {
            // Like Radius, but the CompositeDamage component gets both a radius power and a blast
            // power. For example, Warhead passes 15 and 15, and the flamer-type armaments pass 8
            // and 8.
            GameObject g = Emitter(parent, name, [typeof(CompositeDamage), .. more]);
            SF(g.GetComponent<CompositeDamage>(), "itsRadiusPower", radius);
            SF(g.GetComponent<CompositeDamage>(), "itsBlastPower", blast);
            return g;
        }

        static GameObject Sprite(Transform parent, string name) => Make(name, parent, typeof(SpriteRenderer));

        static GameObject Line(Transform parent, string name)
        {
            // The line renderer starts disabled, so nothing is drawn until the armament's code
            // enables it.
            GameObject g = Make(name, parent, typeof(LineRenderer));
            g.GetComponent<LineRenderer>().enabled = false;
            return g;
        }

        /// <summary>
        /// The line renderer here goes on the armament root itself rather than on a child, and it
        /// also starts disabled.
        /// </summary>
        static void RootLine(GameObject a) => a.AddComponent<LineRenderer>().enabled = false;

        /// <summary>A shield orb: the orb body with its sub shield, each a collider with a damage detector.</summary>
        static GameObject Orb(string name, Type controller)
        {
            // The orb body is a kinematic rigidbody, so physics forces do not move it. Its
            // LifeManager gets 40 max life and a 0.3 critical rate.
            GameObject p = Prefab(name, typeof(Rigidbody), typeof(HingeJoint), typeof(LifeManager));
            p.GetComponent<Rigidbody>().isKinematic = true;
            SF(p.GetComponent<LifeManager>(), "itsMaxLife", 40f);
            SF(p.GetComponent<LifeManager>(), "itsCriticalRate", 0.3f);
            // The outer collider has radius 3. SubShield, with radius 2.5, is its child, so it
            // sits inside it. Neither is the main body, and both get defence A 1 and defence B 0
            // through Defences' defaults.
            GameObject orb = Make("ShieldOrb", p.transform, typeof(MeshRenderer), typeof(Collider), typeof(DamageDetector));
            orb.GetComponent<Collider>().radius = 3f;
            Defences(orb.GetComponent<DamageDetector>(), false);
            GameObject sub = Make("SubShield", orb.transform, typeof(Collider), typeof(DamageDetector));
            sub.GetComponent<Collider>().radius = 2.5f;
            Defences(sub.GetComponent<DamageDetector>(), false);
            // StartNoise has an AudioSource with no clip and playOnAwake off.
            Make("StartNoise", p.transform, typeof(AudioSource)).GetComponent<AudioSource>().playOnAwake = false;
            // Only the Armourorb variant gets an EffectEmitter. Shieldorb has none.
            if (controller == typeof(ArmourorbController)) Emitter(p.transform, "EffectEmitter");
            // The controller is added last, once every child it might look up already exists.
            p.AddComponent(controller);
            return p;
        }

        public static void Defences(DamageDetector d, bool mainBody, float defenceA = 1f, float defenceB = 0f)
        {
            // Impact, blast and radius defences all share the same A value and the same B value.
            // Impact sensitivity is always 5, whatever the arguments.
            SF(d, "isMainBody", mainBody);
            foreach (string f in new[] { "itsImpactDefenceA", "itsBlastDefenceA", "itsRadiusDefenceA" }) SF(d, f, defenceA);
            foreach (string f in new[] { "itsImpactDefenceB", "itsBlastDefenceB", "itsRadiusDefenceB" }) SF(d, f, defenceB);
            SF(d, "itsImpactSens", 5f);
        }

        /// <summary>A flying shell of a projectile armament: a rigidbody with its two emitters.</summary>
        static GameObject Flare(string name, Type controller, Dictionary<string, float> values, params string[] emitters)
        {
            // Each flying shell has a rigidbody, a 0.5 s silent clip, and one RadiusDamage emitter
            // of power 10 per name passed.
            GameObject p = Prefab(name, typeof(Rigidbody));
            Audio(p);
            foreach (string e in emitters) Radius(p.transform, e, 10f);
            MonoBehaviour c = (MonoBehaviour)p.AddComponent(controller);
            // Every key must name a field of the controller or a base type. Otherwise SF throws
            // MissingFieldException and the whole build stops.
            foreach (var v in values) SF(c, v.Key, v.Value);
            return p;
        }

        /// <summary>A warhead: its fuse and the emitters that its blast plays.</summary>
        public static GameObject Warhead(Type action)
        {
            // The warhead prefab takes the action type's name. Its AudioSource gets a 0.5 s silent
            // clip named Blast.
            GameObject p = Prefab(action.Name, typeof(AudioSource));
            Quiet(p.GetComponent<AudioSource>(), "Blast", 0.5f);
            // There are eleven emitters, each a CompositeDamage with radius power 15 and blast
            // power 15.
            foreach (string e in new[] { "FireEmitter1", "FireEmitter2", "FireEmitter3", "FireEmitter4", "FireEmitter2a", "FireEmitter2b", "FireEmitter2c", "FireEmitter2d", "FireEmitter2g", "FireEmitter2r", "EffectEmitter" })
            {
                Composite(p.transform, e, 15f, 15f);
            }
            // The action component comes after its emitters, so they are in place when it is
            // attached.
            p.AddComponent(action);
            return p;
        }

        static GameObject Shell(string name, Type controller, Type warhead)
        {
            // The shell body has a rigidbody and 10 max life.
            GameObject p = Prefab(name, typeof(Rigidbody), typeof(LifeManager));
            SF(p.GetComponent<LifeManager>(), "itsMaxLife", 10f);
            // The collider child is always named BlackbombShell, whatever name the shell gets.
            Make("BlackbombShell", p.transform, typeof(CapsuleCollider)).GetComponent<Collider>().radius = 0.5f;
            // The controller type must derive from ShellController, or the cast throws. Each call
            // builds its own new warhead prefab.
            SF((ShellController)p.AddComponent(controller), "itsWarheadPrefab", Warhead(warhead));
            return p;
        }

        // ---- the armaments ------------------------------------------------------------------------------------

        static GameObject Armament(Type type)
        {
            // The prefab name drops the first three characters and the word Action. For example,
            // ArmChargedbeamAction becomes Chargedbeam, giving Armament_Chargedbeam.
            GameObject a = Prefab("Armament_" + type.Name[3..].Replace("Action", ""));
            Transform t = a.transform;
            // The type name picks which children the armament gets. A type matching no case still
            // gets the action component and defaults below.
            switch (type.Name)
            {
                case nameof(ArmChargedbeamAction):
                    Audio(a); RootLine(a); Emitter(t, "HitEmitter"); Emitter(t, "ChargeEmitter");
                    break;
                case nameof(ArmCatchbeamAction):
                    Loop(a); RootLine(a); Emitter(t, "HitEmitter");
                    break;
                case nameof(ArmLongbeamAction):
                case nameof(ArmSnakybeamAction):
                    Loop(a); RootLine(a); Emitter(t, "HitEmitter"); Line(t, "BlipLine");
                    break;
                case nameof(ArmScatterbeamAction):
                    Loop(a); RootLine(a); Emitter(t, "HitEmitter"); Line(t, "FireGuide");
                    break;
                case nameof(ArmHorriblebeamAction):
                    // Here HitEmitter is a child of the BeamRenderer line object, not of the
                    // armament root.
                    Loop(a); Emitter(Line(t, "BeamRenderer").transform, "HitEmitter");
                    break;
                case nameof(ArmWhiskerbeamAction):
                    Audio(a); Emitter(Line(t, "BeamRenderer").transform, "HitEmitter");
                    break;
                case nameof(ArmThunderboltAction):
                    Audio(a); Line(t, "BeamRenderer");
                    break;
                case nameof(ArmTractorbeamAction):
                    Loop(a); RootLine(a);
                    break;
                case nameof(ArmDamageabsorbAction):
                    a.AddComponent<DamageAbsorber>();
                    break;
                case nameof(ArmClingflareAction):
                    Audio(a);
                    // The action is added inside this case so it can take the flare prefab. The
                    // step after the switch then finds it instead of adding a second one.
                    SF(a.AddComponent(type), "itsClingflarePrefab", Flare("Clingflare", typeof(ClingflareController),
                        new Dictionary<string, float> { ["itsSpeed"] = 40f, ["itsPower"] = 10f, ["itsDrag"] = 1f, ["itsAdrag"] = 1f }, "EffectEmitter", "FlareEmitter"));
                    break;
                case nameof(ArmChaosfestAction):
                    Loop(a);
                    // The emitters sit under a Turret, which sits under a Joint, both plain
                    // objects.
                    Transform turret = Make("Turret", Make("Joint", t).transform).transform;
                    Radius(turret, "FireEmitter1", 10f);
                    // FireEmitter2 uses BlastDamage of power 10, unlike FireEmitter1, which does
                    // radius damage.
                    SF(Emitter(turret, "FireEmitter2", typeof(BlastDamage)).GetComponent<BlastDamage>(), "itsPower", 10f);
                    break;
                case nameof(ArmDeflectorAction):
                case nameof(ArmAttractorAction):
                case nameof(ArmJugglerAction):
                    Loop(a); Emitter(t, "EffectEmitter");
                    break;
                case nameof(ArmDarkfieldAction):
                    Loop(a); Sprite(t, "EffectSprite");
                    break;
                case nameof(ArmDustballAction):
                case nameof(ArmItchycomaAction):
                    // Itchycoma gets looping sound and Dustball a single 0.5 s clip. Both share
                    // one FireEmitter.
                    if (type == typeof(ArmItchycomaAction)) Loop(a); else Audio(a);
                    Radius(t, "FireEmitter", 10f);
                    break;
                case nameof(ArmShakerAction):
                    Audio(a); Emitter(t, "EffectEmitter");
                    break;
                case nameof(ArmShieldorbAction):
                    SF(a.AddComponent(type), "itsBodyPrefab", Orb("Shieldorb", typeof(ShieldorbController)));
                    break;
                case nameof(ArmArmourorbAction):
                    SF(a.AddComponent(type), "itsBodyPrefab", Orb("Armourorb", typeof(ArmourorbController)));
                    break;
                case nameof(ArmSilverpulseAction):
                case nameof(ArmFireballAction):
                case nameof(ArmGrainybeamAction):
                    Audio(a); Radius(t, "FireEmitter", 10f, typeof(ParticleEmitterMotor));
                    break;
                case nameof(ArmFirearchAction):
                    Audio(a); Radius(t, "FireEmitter", 10f, typeof(ParticleEmitterMotor)); Emitter(t, "EffectEmitter");
                    break;
                case nameof(ArmFireburstAction):
                    Audio(a);
                    // The burst emitter carries FireburstDamage with power 10. Its HitEmitter
                    // child adds radius damage of power 5 and has its own audio.
                    GameObject burst = Emitter(t, "FireEmitter", typeof(FireburstDamage), typeof(ParticleEmitterMotor));
                    SF(burst.GetComponent<FireburstDamage>(), "itsPower", 10f);
                    Audio(Radius(burst.transform, "HitEmitter", 5f));
                    break;
                case nameof(ArmKickerAction):
                    Audio(a);
                    SF(Emitter(t, "FireEmitter", typeof(KickerDamage), typeof(ParticleEmitterMotor)).GetComponent<KickerDamage>(), "itsPower", 10f);
                    break;
                case nameof(ArmAshblasterAction):
                    Audio(a); Composite(t, "FireEmitter", 8f, 8f, typeof(ParticleEmitterMotor));
                    break;
                case nameof(ArmFiresneezeAction):
                    Audio(a); Composite(t, "FireEmitter", 8f, 8f, typeof(ParticleEmitterMotor)); Emitter(t, "EffectEmitter", typeof(ParticleEmitterMotor));
                    break;
                case nameof(ArmFirepelletAction):
                    Composite(t, "FireEmitter", 8f, 8f); Emitter(t, "EffectEmitter"); Emitter(t, "NozzleEmitter");
                    // The sound lives on two child objects, each looping, so the root has no
                    // AudioSource.
                    Loop(Make("FireAudio1", t)); Loop(Make("FireAudio2", t));
                    break;
                case nameof(ArmFirewingAction):
                    Composite(t, "FireEmitterL", 8f, 8f); Composite(t, "FireEmitterR", 8f, 8f);
                    Loop(Make("FireAudio1", t)); Loop(Make("FireAudio2", t));
                    break;
                case nameof(ArmHeatcannonAction):
                    Audio(a);
                    GameObject heat = Emitter(t, "FireEmitterA", typeof(HeatcannonDamage), typeof(ParticleEmitterMotor));
                    SF(heat.GetComponent<HeatcannonDamage>(), "itsRadiusPower", 10f);
                    SF(heat.GetComponent<HeatcannonDamage>(), "itsBlastPower", 10f);
                    Audio(Radius(heat.transform, "HitEmitter", 5f));
                    // Emitters B, C and D carry only a motor and no damage script.
                    foreach (string e in new[] { "FireEmitterB", "FireEmitterC", "FireEmitterD" }) Emitter(t, e, typeof(ParticleEmitterMotor));
                    Emitter(t, "EffectEmitter");
                    break;
                case nameof(ArmHotflailAction):
                    // The chain is Pivot, then Turret, then FireHead. ExpEmitter goes on the
                    // Turret, which is head's parent, not on the head.
                    Transform head = Make("FireHead", Make("Turret", Make("Pivot", t).transform).transform).transform;
                    Audio(head.gameObject);
                    Emitter(head, "EffectEmitter"); Radius(head, "FireEmitter", 10f); Radius(head.parent, "ExpEmitter", 10f);
                    break;
                case nameof(ArmWhirlwaveAction):
                    Audio(a);
                    GameObject whirl = Emitter(Make("Turret", t).transform, "FireEmitter", typeof(WhirlwaveDamage), typeof(ParticleEmitterMotor));
                    SF(whirl.GetComponent<WhirlwaveDamage>(), "itsRadiusPower", 8f);
                    SF(whirl.GetComponent<WhirlwaveDamage>(), "itsTorquePower", 8f);
                    break;
                case nameof(ArmVenommistAction):
                case nameof(ArmFlowerstormAction):
                    // One emitter is made, named by which of the two types is being built.
                    Emitter(t, type == typeof(ArmVenommistAction) ? "FireEmitter" : "FlowerEmitter");
                    break;
                case nameof(ArmBalsamshotAction):
                    Audio(a); Radius(t, "FireEmitter", 5f);
                    break;
                case nameof(ArmFenderAction):
                case nameof(ArmAnchorAction):
                case nameof(ArmStabilizerAction):
                case nameof(ArmFirmgroundAction):
                case nameof(ArmBirdlimeAction):
                    Audio(a); Sprite(t, "EffectSprite");
                    break;
                case nameof(ArmWreckagenetAction):
                    Loop(a); Emitter(t, "EffectEmitter");
                    break;
                case nameof(ArmSpherebusterAction):
                    GameObject sphere = Prefab("Spherebuster");
                    Make("Spherebuster", sphere.transform, typeof(MeshRenderer));
                    Emitter(sphere.transform, "EffectEmitter");
                    SF(sphere.AddComponent<SpherebusterController>(), "itsPower", 10f);
                    SF(a.AddComponent(type), "itsSpherebusterPrefab", sphere);
                    break;
                case nameof(ArmStalkingfireAction):
                case nameof(ArmTrainingmissileAction):
                    Audio(a);
                    // The training missile differs only in its prefab name and its power, 5
                    // instead of 10.
                    bool training = type == typeof(ArmTrainingmissileAction);
                    SF(a.AddComponent(type), "itsStalkingfirePrefab", Flare(training ? "Trainingmissile" : "Stalkingfire", typeof(StalkingfireController),
                        new Dictionary<string, float> { ["itsSpeed"] = 30f, ["itsView"] = 60f, ["itsLifetime"] = 5f, ["itsPower"] = training ? 5f : 10f }, "EffectEmitter", "HitEmitter"));
                    break;
                case nameof(ArmStickyfireAction):
                    Audio(a);
                    SF(a.AddComponent(type), "itsStickyfirePrefab", Flare("Stickyfire", typeof(StickyfireController),
                        new Dictionary<string, float> { ["itsSpeed"] = 40f, ["itsPower"] = 10f }, "EffectEmitter", "FlareEmitter"));
                    break;
                case nameof(ArmBlackbombAction):
                    Audio(a);
                    // The bomb's warhead is built from BombBlackbombAction.
                    SF(a.AddComponent(type), "itsBlackbombPrefab", Shell("Blackbomb", typeof(BlackbombController), typeof(BombBlackbombAction)));
                    break;
                case nameof(ArmStealthcoatAction):
                case nameof(ArmLuckyshiftAction):
                case nameof(ArmQuickrepairAction):
                    // These three get nothing beyond the shared action component and defaults.
                    break;
            }
            // This reuses an action component a case already added, or adds one. Each prefab then
            // carries exactly one component of its type.
            ArmamentAction action = (ArmamentAction)(a.GetComponent(type) ?? a.AddComponent(type));
            // These defaults are boxed as float, except itsBeamStepCount as int, so they must suit
            // the field types they land in.
            foreach (var (field, value) in new (string, object)[] { ("itsBeamRange", 40f), ("itsBeamPower", 5f), ("itsBeamDrag", 1f), ("itsBeamAngle", 10f),
                ("itsBeamStepLength", 4f), ("itsBeamStepCount", 10), ("itsPower", 10f), ("itsBias", 1f), ("itsAnchorWeight", 5f), ("itsRecoverForce", 5f),
                ("itsPushPower", 10f), ("itsSpeedLimit", 20f), ("itsBreakingRate", 0.5f), ("itsNetRange", 30f), ("itsBirdlimeFriction", 2f), ("itsBirdlimeFrictionA", 2f) })
            {
                // Only fields the type or a base declares are set, private ones included. This
                // skips the MissingFieldException that SF would raise for the rest.
                if (FindField(type, field) != null) SF(action, field, value);
            }
            return a;
        }
    }
}
