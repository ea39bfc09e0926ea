/*
 * Harmony postfix on GasolineStain's IsFloor getter that makes every stain read as floor.
 */
using HarmonyLib;
using UnityEngine;
using BepInEx;

namespace gravityOil.Earlier
{
    [HarmonyPatch(typeof(GasolineStain), "IsFloor", MethodType.Getter)]
    internal class StainPatch {
		private static void Postfix(ref bool __result) {
            __result = true;
		}
	}
}
