namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// Asset Singleton interface
    /// </summary>
    public interface IDTSingleton
    {
        /// <summary>
        /// Merges a singleton double-loaded during a new import with the existing instance
        /// </summary>
        void MergeDoubleLoaded(IDTSingleton newInstance);
    }

}
