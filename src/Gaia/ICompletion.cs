using Gaia;
using UnityEngine;

namespace Gaia
{

    /// <summary>
    /// Completion part of a spawner rule. GetCompletion applies when HasCompletion is true, and the
    /// spawner is passed by ref.
    /// </summary>
    public interface ICompletion
    {
        /// <summary>
        /// Returns whether or not this rule has a completion portion.
        /// </summary>
        /// <returns>True if there is a completion portion of this rule.</returns>
        bool HasCompletion();

        /// <summary>
        /// Determines the completion value for the given spawner
        /// </summary>
        /// <param name="spawner">The spawner to check.</param>
        /// <returns>Returns the completion value.</returns>
        float GetCompletion(ref Spawner spawner);
    }
}
