using Gaia;
using UnityEngine;

namespace Gaia
{
    /// <summary>
    /// A prototype DNA instance.
    /// </summary>
    public struct ProtoDNAInst
    {
        /// <summary>
        /// The proto DNA containing the information for the prototype entity.
        /// </summary>
        public ResourceProtoDNA dna;

        /// <summary>
        /// The starting location in world units
        /// </summary>
        public Vector3 locationWU;

        /// <summary>
        /// The starting location in terrain units
        /// </summary>
        public Vector3 locationTU;

        /// <summary>
        /// The age of this prototype DNA instance.
        /// </summary>
        public int age;

    }
}
