// Marshalled layout: that of BaseLine (Eps_Point StartPnt, EndPnt; 48 bytes). No field is added
// here, so Marshal.SizeOf(Eps_Line) equals Marshal.SizeOf(BaseLine).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A straight leg from StartPnt to EndPnt.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class Eps_Line : BaseLine
    {
        // IsReverse is kept beside the line rather than in it, so the marshalled record stays
        // the engine's BaseLine.
        private static readonly ConditionalWeakTable<Eps_Line, object> s_ReversedLines = new ConditionalWeakTable<Eps_Line, object>();

        public Eps_Line()
        {
        }

        /// <summary>
        /// A copy with its own points.
        /// </summary>
        public Eps_Line(Eps_Line _Line)
            : this((BaseLine)_Line)
        {
            IsReverse = _Line.IsReverse;
        }

        public Eps_Line(BaseLine _Line)
        {
            StartPnt = new Eps_Point(_Line.StartPnt);
            EndPnt = new Eps_Point(_Line.EndPnt);
        }

        public Eps_Line(Line _Line)
        {
            StartPnt = new Eps_Point(_Line.GetEndPoint(0));
            EndPnt = new Eps_Point(_Line.GetEndPoint(1));
        }

        /// <summary>
        /// True when the line runs against the direction it was made in (Reverse toggles it).
        /// </summary>
        public bool IsReverse
        {
            get
            {
                object value;
                return s_ReversedLines.TryGetValue(this, out value);
            }
            set
            {
                s_ReversedLines.Remove(this);
                if (value)
                {
                    s_ReversedLines.Add(this, null);
                }
            }
        }

        /// <summary>
        /// A new line from EndPnt to StartPnt, with IsReverse toggled.
        /// </summary>
        public Eps_Line Reverse()
        {
            Eps_Line reversed = new Eps_Line();
            reversed.StartPnt = new Eps_Point(EndPnt);
            reversed.EndPnt = new Eps_Point(StartPnt);
            reversed.IsReverse = !IsReverse;
            return reversed;
        }

        /// <summary>
        /// Same end points in plan within the point tolerance, in either direction (a surface's
        /// outline drops the triangle edges it finds twice, which two triangles run in opposite
        /// directions; a host line drawn on its sketch plane matches the leg it was drawn from at
        /// any elevation).
        /// </summary>
        public bool IsEqual(Eps_Line _Line)
        {
            return _Line != null && (Same(StartPnt, _Line.StartPnt) && Same(EndPnt, _Line.EndPnt) || Same(StartPnt, _Line.EndPnt) && Same(EndPnt, _Line.StartPnt));
        }

        private static bool Same(Eps_Point _First, Eps_Point _Second)
        {
            return EPShared.eplGeoE_ArePntsDuplicates2D(_First, _Second, RevitDefines.EPC_TOL_POINTS);
        }

        /// <summary>
        /// The line as a bound host line.
        /// </summary>
        public Line RevitLine(Document _Document)
        {
            return Line.CreateBound(StartPnt.XYZ, EndPnt.XYZ);
        }
    }
}
