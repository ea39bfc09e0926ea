/*
 * Stand-in for the BepInEx plug-in loader, which can't be had here; not a rebuild. The loader's part,
 * making a GameObject and adding the plug-in to it, is played by the example.
 */
using System;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
        }
    }
}
