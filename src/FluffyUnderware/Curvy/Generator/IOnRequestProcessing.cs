using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Implement this interface for handling processing requests
    /// </summary>
    public interface IOnRequestProcessing
    {
        /// <summary>
        /// Process the Request
        /// </summary>
        /// <param name="requestedBy">The input slot that requested data</param>
        /// <param name="requestedSlot">The output slot that is asked for data</param>
        /// <param name="requests">An array of data requests</param>
        /// <returns>An array of data objects - one for each request</returns>
        /// @remarks
        /// Returned data must fit to the requests and request order. Pre-Initialize the array with null values so that 
        /// unresolved Requests are automatically set to null. Be sure that the array has the same size as requests.
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }
}
