namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// Interface which defines that this Component is an external input that might support IPE
    /// </summary>
    public interface IExternalInput
    {
        /// <summary>
        /// Returns if this module supports IPE (True) or not (False)
        /// </summary>
        bool SupportsIPE { get; }
    }
}
