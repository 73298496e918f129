using UnityEngine;

namespace Gaia
{
    /// <summary>
    /// Location part of a spawner rule. GetLocation applies when HasLocation is true and returns a
    /// new position, leaving startLocation unchanged.
    /// </summary>
    public interface ILocation
    {
        /// <summary>
        /// Returns whether or not this rule will generate locations for the spawner.
        /// </summary>
        /// <returns>True if this rule generates locations.</returns>
        bool HasLocation();

        /// <summary>
        /// Creates a new location for the spawn.
        /// </summary>
        /// <param name="startLocation">The starting location.</param>
        /// <param name="spawner">The spawner that is deciding this rules course of action</param>
        /// <returns>The new world location modified by the this rule.</returns>
        Vector3 GetLocation(Vector3 startLocation, ref Spawner spawner);
    }
}
