/*
 * Component on oil stains that turns the player's gravity toward its transform's forward
 * direction. GetCanChange checks the config flags, the player's facing and distance, then
 * schedules UpdateGravity 0.1 seconds later. Awake enforces the distance rule, but per-frame calls
 * from GraviUtils skip it.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace gravityOil
{
    public class OilGravityVolume : MonoSingleton<OilGravityVolume>
    {
        private NewMovement nm;
        Vector3 upSim;

        public OilGravityVolume()
        {
            nm = NewMovement.Instance;
        }

        private void Awake()
        {
            Debug.Log("Oil Gravity Volume Mod Loaded!");
            this.GetCanChange(true);
        }

        public void UpdateGravity()
        {
            // Each component is rounded to tenths, then scaled by 4: forward (0, 0.98, -0.2)
            // becomes (0, 40, -8).
            upSim = new Vector3(Mathf.Round(gameObject.transform.forward.x * 10) * 4, Mathf.Round(gameObject.transform.forward.y * 10) * 4, Mathf.Round(gameObject.transform.forward.z * 10) * 4); //Should match the gravity it would actually be

            if (upSim.Equals(this.nm.rb.GetGravityVector()))
                return; //If it is the gravity of the player, don't do shit

            this.nm.SwitchGravity(upSim, false, false);
        }

        public void GetCanChange(bool onCreation)
        {
            //Is the GameObject in front of the player
            if (GraviUtils.modEnabled == false)
                return;

            Vector3 toOther = transform.position - nm.transform.position;

            // A positive dot product means the stain lies within 90 degrees of the player's
            // facing; a stain exactly to the side gives 0 and counts as behind.
            float dot = Vector3.Dot(nm.transform.forward, toOther);
            bool inFrontOfPlayer = dot > 0;

            bool closeToPlayer = GraviUtils.distanceToChange >= Vector3.Distance(nm.transform.position, transform.position);
            if ((GraviUtils.changeInFront == false || inFrontOfPlayer == true) && (closeToPlayer == true || onCreation == false))
            {
                Invoke("UpdateGravity", 0.1f);
            }
        }
    }
}
