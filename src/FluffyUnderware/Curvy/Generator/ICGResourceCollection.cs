using UnityEngine;


namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Interface for resource pools
    /// </summary>
    public interface ICGResourceCollection
    {
        /// <summary>
        /// Number of items in Collection
        /// </summary>
        int Count { get; }
        Component[] ItemsArray {get;}
    }
}
