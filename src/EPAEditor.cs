namespace DraviLix
{
    /// <summary>
    /// The offset sides the plant rows are placed on, as the offset side codes
    /// (RevitDefines.EPC_OFFSET_RIGHT and EPC_OFFSET_LEFT).
    /// </summary>
    public static class EPAEditor
    {
        public enum LeftRight : int
        {
            Right = RevitDefines.EPC_OFFSET_RIGHT,
            Left = RevitDefines.EPC_OFFSET_LEFT
        }
    }
}
