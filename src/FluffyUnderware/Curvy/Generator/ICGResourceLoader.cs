using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Interface for CurvyLoadResource handlers
    /// </summary>
    public interface ICGResourceLoader
    {
        /// <summary>
        /// Called when a CurvyResource should be created
        /// </summary>
        /// <param name="module">The requesting module instance</param>
        /// <param name="context">Key to identify what type of resource to deliver</param>
        /// <returns>The created resource</returns>
        Component Create(CGModule module, string context);
        /// <summary>
        /// Called when a CurvyResource should be destroyed
        /// </summary>
        /// <param name="module">The requesting module instance</param>
        /// <param name="obj">CurvyResource to destroy</param>
        /// <param name="context">Key to identify what type of resource to deliver</param>
        void Destroy(CGModule module, Component obj, string context, bool kill);
    }

}
