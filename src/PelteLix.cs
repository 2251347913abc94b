namespace DraviLix
{
    /// <summary>
    /// The shared functions under the name many callers use.
    /// </summary>
    public class PelteLix : EPShared { }
}
