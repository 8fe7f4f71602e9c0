using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Implement this interface for handling path requests
    /// </summary>
    public interface IOnRequestPath : IOnRequestProcessing
    {
        /// <summary>
        /// Implement the requested Path Length
        /// </summary>
        float PathLength { get; }
        /// <summary>
        /// Implement wether the requested Path is closed or not
        /// </summary>
        bool PathIsClosed { get; }
    }


}
