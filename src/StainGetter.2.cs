using HarmonyLib;
using UnityEngine;
using BepInEx;

namespace gravityOil
{
    [HarmonyPatch(typeof(RocketLauncher), "ShootNapalm")]
    internal class StainGetter {
        public static bool addedStain = false;

		private static void Postfix(RocketLauncher __instance) {
            // within this code we ask the rocketLauncher object give us a bullet that would shoot, we then find the game object
            // of the stains. We then check if the gameObject has an existing component "OilGravityVolume". As this isn't a singleton we
            // will need to check for the general objects seperately. 

            if (!addedStain) {
                GameObject stainFind = __instance.napalmProjectile.GetComponent<GasolineProjectile>().stain.gameObject;
                if (stainFind != null && stainFind.gameObject.GetComponent<OilGravityVolume>() == null) {
                    stainFind.AddComponent<OilGravityVolume>();
                    addedStain = true;
                }
            }
        }
	}
}
