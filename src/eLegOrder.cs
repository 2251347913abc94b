namespace DraviLix
{
    /// <summary>
    /// The entries of a leg order array (RevitDefines.LEG_LINE_ORDER and LEG_ARC_ORDER).
    /// </summary>
    public enum eLegOrder : int
    {
        eLINE = RevitDefines.LEG_LINE_ORDER,
        eARC = RevitDefines.LEG_ARC_ORDER
    }
}
