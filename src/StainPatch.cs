/*
 * A Harmony postfix forces every GasolineStain's IsFloor getter to report true, overwriting
 * whatever the original getter returned after it runs.
 */
using HarmonyLib;
using UnityEngine;

namespace gravityOil
{
    [HarmonyPatch(typeof(GasolineStain))] //The gas doesn't remove itself entirely, but just deactivates. Which can mean that my component would not be deleted.
    [HarmonyPatch("IsFloor", MethodType.Getter)] //This is a bool that only gasolineStains have. Default value is false.
    class StainPatch
	{
		static void Postfix(ref bool __result)
		{
            __result = true; //Makes it so that the gas does remove itself when deactivating, allowing d restoring my component when reactivating
        }
	}
}
