/*
 * Applies the assembly's Harmony patches when the plugin wakes. Then, each frame while the player
 * exists, it finds the stain voxel at the player's position and gives each gasoline stain in that
 * voxel's static proxy an OilGravityVolume, calling GetCanChange(false) on it.
 */
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;
using BepInEx;

namespace gravityOil
{
    [BepInPlugin("draritix.ultrakill.gravityOilShot", "Gravity Oil", "1.0.0")]

    public class Plugin : BaseUnityPlugin {
        private void Awake() {
            //apply harmony patches
            var harmony = new Harmony("norviroHarmony");
            harmony.PatchAll();
        }
        
        
        public static bool modEnabled = true;
        public StainVoxel stainAtPlayer;
        public OilGravityVolume oilGravController;

        private void Update(){
            if (NewMovement.Instance != null){
                stainAtPlayer = StainVoxelManager.Instance.CreateOrGetVoxel(NewMovement.Instance.transform.localPosition, true);
                // Returns early when no voxel comes back, so stainAtPlayer stays null until a
                // later frame finds one.
                if (stainAtPlayer == null){
                    return;
                }
                if (stainAtPlayer.staticProxy != null){
                    VoxelProxy staticProxyC = stainAtPlayer.staticProxy;
                    List<GasolineStain> foundStains = staticProxyC.stains;
                    for (int i = 0; i < foundStains.Count; i++){
                        // This runs every frame, so each stain's component is added once and
                        // reused afterwards.
                        OilGravityVolume localController = foundStains[i].gameObject.GetOrAddComponent<OilGravityVolume>();
                        localController.GetCanChange(false);
                    }
                }
            }   
        }
    }
}
