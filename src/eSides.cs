namespace DraviLix
{
    /// <summary>
    /// Offset sides of a closed leg list, as the offset side codes (RevitDefines.EPC_OFFSET_RIGHT
    /// and EPC_OFFSET_LEFT): the right side is the inside of a clockwise list.
    /// </summary>
    public enum eSides : int
    {
        INSIDE = RevitDefines.EPC_OFFSET_RIGHT,
        OUTSIDE = RevitDefines.EPC_OFFSET_LEFT
    }
}
