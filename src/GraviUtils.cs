/*
 * Plugin entry point that applies the Harmony patches and exposes the three static settings, which
 * the patches and OilGravityVolume read directly. Each frame it looks up the stain voxel at the
 * player's local position. If that voxel has a static proxy, each of the proxy's stains gets an
 * OilGravityVolume and is asked whether gravity should change.
 */
using BepInEx;
using UnityEngine;
using Configgy;
using HarmonyLib;
namespace gravityOil
{
    [BepInPlugin("draritix.ultrakill.gravityOilShot", "Gravity Oil", "1.0.1")]
    public class GraviUtils : BaseUnityPlugin
    {
        public ConfigBuilder config;


        [Configgable("", "Mod Enabled", 0, null)]
        public static bool modEnabled = true;

        [Configgable("", "Only Change If In Front", 1, "When enabled, this will make oil check if its not behind the player. This may make gravity changes more accurate. Default is enabled")]
        public static bool changeInFront = true;

        [Configgable("", "Minimum Distance To Change Gravity", 2, "The minimum distance the player must be from oil in order for gravity to change. Default is 3.5")]
        public static float distanceToChange = 3.5f;

        public StainVoxel stainAtPlayer;
        public OilGravityVolume oilGravController;

        private void Awake()
        {
            
            Harmony harmony = new Harmony("norviroHarmony");
            // PatchAll scans this assembly for HarmonyPatch classes, so DisableLeaderboard,
            // StainPatch and StainGetter all take effect here.
            harmony.PatchAll();

            this.config = new ConfigBuilder("Norviro.gravityOilMod", "Gravity Oil");

            this.config.BuildAll();
        }

        private void Update()
        {
            if (MonoSingleton<NewMovement>.Instance != null)
            {
                stainAtPlayer = MonoSingleton<StainVoxelManager>.Instance.CreateOrGetVoxel(MonoSingleton<NewMovement>.Instance.transform.localPosition, true);
                if (stainAtPlayer == null)
                    return; //The player is not touching any stains

                if(stainAtPlayer.staticProxy != null)
                {
                    VoxelProxy voxProxy = stainAtPlayer.staticProxy;
                    foreach (var s in voxProxy.stains)
                    {
                        var oilCont = s.gameObject.GetOrAddComponent<OilGravityVolume>();
                        // Passing false drops the distance limit, because the player already
                        // stands in this stain's voxel; the in-front rule still applies when
                        // enabled.
                        oilCont.GetCanChange(false);
                    }

                }
            }
        }
    }
}
