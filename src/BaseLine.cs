// Marshalled layout (LayoutKind.Sequential, the engine's line record):
//   Eps_Point StartPnt;  (double x, y, z)
//   Eps_Point EndPnt;    (double x, y, z)      48 bytes
using System.Runtime.InteropServices;

namespace DraviLix
{
    /// <summary>
    /// The line record the engine reads and writes. Eps_Line adds behaviour but no marshalled
    /// field, so arrays of Eps_Line are written at the stride of BaseLine.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BaseLine
    {
        public Eps_Point StartPnt = new Eps_Point();
        public Eps_Point EndPnt = new Eps_Point();
    }
}
