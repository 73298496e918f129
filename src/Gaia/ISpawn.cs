using Gaia;
using UnityEngine;

namespace Gaia
{

    /// <summary>
    /// Spawn part of a spawner rule. Spawn applies when HasSpawn is true and returns the instance
    /// it created from the spawn info.
    /// </summary>
    public interface ISpawn
    {
        /// <summary>
        /// Returns whether or not this rule has a spawn portion. 
        /// </summary>
        /// <returns>True if there is a spawn portion of this rule to follow.</returns>
        bool HasSpawn();

        /// <summary>
        /// Spawns into the world based on the information stored in SpawnInfo
        /// </summary>
        /// <param name="spawnInfo">Information about the spawn to be completed</param>
        /// <returns>Information about the completed spawn.</returns>
        SpawnInstance Spawn(ref SpawnInfo spawnInfo);
    }
}
