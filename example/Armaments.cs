// The armament prefabs of ArmamentStore: one for each armament id that has an Arm*Action class, with the parts
// that its code finds. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Host;

namespace Example
{
    public static class Armaments
    {
        public static readonly Type[] Actions = System.Array.FindAll(typeof(ArmamentAction).Assembly.GetTypes(),
            t => t.IsSubclassOf(typeof(ArmamentAction)) && !t.IsAbstract);

        /// <summary>The prefab of the store, its 100 slots holding the armament prefabs.</summary>
        public static GameObject StorePrefab()
        {
            var slots = new GameObject[100];
            foreach (Type type in Actions)
            {
                GameObject armament = Armament(type);
                slots[armament.GetComponent<ArmamentAction>().GetArmamentId()] = armament;
            }
            GameObject store = Prefab("ArmamentStore");
            SF(store.AddComponent<ArmamentStore>(), "itsArmaments", slots);
            return store;
        }

        static GameObject Armament(Type type)
        {
            GameObject prefab = Prefab(type.Name.Replace("Action", ""));
            prefab.AddComponent(type);
            return prefab;
        }
    }
}
