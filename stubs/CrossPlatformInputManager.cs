// Stand-in for the outside script CrossPlatformInputManager: a registry of named virtual axes.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>A name already registered is refused with a logged error.</summary>
        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (axes.ContainsKey(axis.name))
                Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
            else
                axes[axis.name] = 0;
        }

        /// <summary>The value of a registered axis, 0 for a name that is not registered.</summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

        public class VirtualAxis
        {
            public string name { get; private set; }
            public VirtualAxis(string name) { this.name = name; }
            /// <summary>Sets the value of the axis registered under this name.</summary>
            public void Update(float value) { if (axes.ContainsKey(name)) axes[name] = value; }
            /// <summary>Gives the name up.</summary>
            public void Remove() { axes.Remove(name); }
        }
    }
}
