namespace DraviLix
{
    /// <summary>
    /// Return codes of the geometry functions (see RevitDefines).
    /// </summary>
    public enum ReturnCodes : int
    {
        SUCCESS = RevitDefines.EPC_SUCCESS,
        /// <summary>A station and offset were found for the point (EPC_WITHIN_OBJECT).</summary>
        POINT_EQUALS_POINT = RevitDefines.EPC_WITHIN_OBJECT
    }
}
