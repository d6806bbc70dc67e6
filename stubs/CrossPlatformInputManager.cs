// Stand-in for the outside script CrossPlatformInputManager: a registry of named virtual axes.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        /// <summary>A name already registered is refused with a logged error.</summary>
        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (axes.ContainsKey(axis.name))
                Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
            else
                axes[axis.name] = axis;
        }

        /// <summary>The value of the axis registered under the name, 0 for a name that is not registered.</summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out VirtualAxis a) ? a.value : 0; }

        public class VirtualAxis
        {
            public string name { get; private set; }
            internal float value;
            public VirtualAxis(string name) { this.name = name; }
            /// <summary>Sets this axis's own value; an axis whose registration was refused is never read.</summary>
            public void Update(float value) { this.value = value; }
            /// <summary>Gives the name up.</summary>
            public void Remove() { axes.Remove(name); }
        }
    }
}
