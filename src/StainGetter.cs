/*
 * After napalm is fired, a postfix attaches an OilGravityVolume to the stain object referenced by
 * the napalm projectile.
 */
using HarmonyLib;
using UnityEngine;

namespace gravityOil
{
    [HarmonyPatch(typeof(RocketLauncher))]
    [HarmonyPatch("ShootNapalm")]
    class StainGetter 
    {
        public static bool addedStain = false;

		static void Postfix(RocketLauncher __instance)
		{ 
            if(addedStain == false)
            {
                GameObject napalm = __instance.napalmProjectile.GetComponent<GasolineProjectile>().stain.gameObject;//So that it is added to the first napalm shot
                // If the volume is already present, addedStain stays false and the lookup repeats
                // on the next shot.
                if (napalm != null && napalm.GetComponent<OilGravityVolume>() == null)
                {
                    napalm.AddComponent<OilGravityVolume>();
                    addedStain = true;
                }
            }
		}
    }
}
