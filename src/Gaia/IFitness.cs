using Gaia;
using UnityEngine;

namespace Gaia
{

    /// <summary>
    /// Fitness part of a spawner rule. GetFitness applies when HasFitness is true, and the spawn
    /// info is passed by ref.
    /// </summary>
    public interface IFitness
    {
        /// <summary>
        /// Returns whether or not this rule has a fitness portion. 
        /// </summary>
        /// <returns>True if there is a fitness portion of this rule to follow.</returns>
        bool HasFitness();

        /// <summary>
        /// Determines the fitness value for the given spawn information
        /// </summary>
        /// <param name="spawnInfo">The spawn information to evaluate.</param>
        /// <returns>Returns the fitness value.</returns>
        float GetFitness(ref SpawnInfo spawnInfo);
    }
}
