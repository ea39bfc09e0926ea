/*
 * Component that switches the player's gravity to follow its own facing. The constructor stores
 * NewMovement.Instance, so the player must exist before the volume is added. Awake calls
 * GetCanChange(true), which schedules UpdateGravity 0.1 s later only when the object is in front
 * of the player (dot > 0) and, on creation, within 3.5. UpdateGravity then switches gravity only
 * when the new vector differs from the current one.
 */
using System;
using HarmonyLib;
using UnityEngine;
using BepInEx;

namespace gravityOil.Earlier
{
    public class OilGravityVolume : MonoSingleton<OilGravityVolume> {

        NewMovement nm;
        public OilGravityVolume() {
            nm = NewMovement.Instance;
        }

        private void Awake() {
            Debug.Log("Oil Gravity Volume Mod Loaded!");
            GetCanChange(true);
        }

        Vector3 upSim;
        public void UpdateGravity() {
            // Facing (0, 0.98, -0.2) gives tenths rounded to (0, 10, -2), times 4: (0, 40, -8).
            upSim = new Vector3(Mathf.Round(gameObject.transform.forward.x * 10f) * 4, Mathf.Round(gameObject.transform.forward.y * 10f) * 4, Mathf.Round(gameObject.transform.forward.z * 10f) * 4);
            if (upSim.Equals(nm.rb.GetGravityVector())) {
                // no action at all
            }
            else
            {
                nm.SwitchGravity(upSim, false, false);
            }
        }

        public void GetCanChange(bool onCreation) {
            // here we need to acquire if the stain is at the front of the player or the backside
            Vector3 direction = (transform.position - nm.transform.position);
            float dot = Vector3.Dot(nm.transform.forward, direction);
            bool inFrontOfPlayer = dot > 0;
            var distanceCheck = Vector3.Distance(nm.transform.position, transform.position) <= 3.5f;
            if (inFrontOfPlayer && (distanceCheck || (!distanceCheck && onCreation == false)))
            {
                Invoke(nameof(UpdateGravity), 0.1f);
            }
        }
    }
}
