namespace DraviLix
{
    /// <summary>
    /// Status codes of the RegistryPaths lookups.
    /// </summary>
    public enum RegistryPathsError : int
    {
        None = 0,
        InvalidPath
    }
}
