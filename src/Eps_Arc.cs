// Marshalled layout: that of BaseArc (Eps_Point StartPnt, EndPnt, RadiusPnt; double Radius, Delta;
// int Direction; 96 bytes). No field is added here, so Marshal.SizeOf(Eps_Arc) equals
// Marshal.SizeOf(BaseArc).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A circular leg from StartPnt to EndPnt about RadiusPnt, sweeping Delta radians clockwise
    /// (Direction -1) or counter-clockwise (Direction 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class Eps_Arc : BaseArc
    {
        // IsReverse is kept beside the arc rather than in it, so the marshalled record stays the
        // engine's BaseArc.
        private static readonly ConditionalWeakTable<Eps_Arc, object> s_ReversedArcs = new ConditionalWeakTable<Eps_Arc, object>();

        public Eps_Arc()
        {
        }

        /// <summary>
        /// A copy with its own points.
        /// </summary>
        public Eps_Arc(Eps_Arc _Arc)
            : this((BaseArc)_Arc)
        {
            IsReverse = _Arc.IsReverse;
        }

        public Eps_Arc(BaseArc _Arc)
        {
            StartPnt = new Eps_Point(_Arc.StartPnt);
            EndPnt = new Eps_Point(_Arc.EndPnt);
            RadiusPnt = new Eps_Point(_Arc.RadiusPnt);
            Radius = _Arc.Radius;
            Delta = _Arc.Delta;
            Direction = _Arc.Direction;
        }

        /// <summary>
        /// The host arc turns counter-clockwise about its normal, so a normal pointing down gives
        /// a clockwise arc in plan.
        /// </summary>
        public Eps_Arc(Arc _Arc)
        {
            double dStartDir = 0.0;
            double dEndDir = 0.0;
            double dSweep = 0.0;
            // A circle has no bounds, so no end points: both ends at its first point.
            StartPnt = new Eps_Point(_Arc.IsBound ? _Arc.GetEndPoint(0) : _Arc.Tessellate()[0]);
            EndPnt = new Eps_Point(_Arc.IsBound ? _Arc.GetEndPoint(1) : _Arc.Tessellate()[0]);
            RadiusPnt = new Eps_Point(_Arc.Center);
            Radius = _Arc.Radius;
            Direction = _Arc.Normal.Z < 0.0 ? RevitDefines.EPC_CLOCKWISE : RevitDefines.EPC_COUNTERCLOCKWISE;
            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(RadiusPnt, StartPnt, ref dStartDir);
            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(RadiusPnt, EndPnt, ref dEndDir);
            EPShared.eplGeoE_CalcSweepAngle(Direction, dStartDir, dEndDir, ref dSweep);
            // Coincident ends are a whole circle.
            if (RevitDefines.EQ(dSweep, 0.0, RevitDefines.EPC_TOL_ANGLE))
            {
                dSweep = RevitDefines.EPC_2PI;
            }
            Delta = dSweep;
        }

        /// <summary>
        /// True when the arc runs against the direction it was made in (Reverse toggles it).
        /// </summary>
        public bool IsReverse
        {
            get
            {
                object value;
                return s_ReversedArcs.TryGetValue(this, out value);
            }
            set
            {
                s_ReversedArcs.Remove(this);
                if (value)
                {
                    s_ReversedArcs.Add(this, null);
                }
            }
        }

        /// <summary>
        /// A new arc from EndPnt to StartPnt turning the other way, with IsReverse toggled.
        /// </summary>
        public Eps_Arc Reverse()
        {
            Eps_Arc reversed = new Eps_Arc(this);
            reversed.StartPnt = new Eps_Point(EndPnt);
            reversed.EndPnt = new Eps_Point(StartPnt);
            reversed.Direction = -Direction;
            reversed.IsReverse = !IsReverse;
            return reversed;
        }

        /// <summary>
        /// The arc as a host arc through its start, middle and end points. The middle point lies
        /// halfway between the end elevations. An arc whose ends meet is the whole circle (the
        /// pick markers are such circles about their centres).
        /// </summary>
        public Arc RevitArc(Document _Document)
        {
            if (EPShared.eplGeoE_ArePntsDuplicates2D(StartPnt, EndPnt))
                return Arc.Create(Plane.CreateByNormalAndOrigin(new XYZ(0.0, 0.0, 1.0), RadiusPnt.XYZ), Radius, 0.0, 2.0 * Math.PI);
            Eps_Point midPoint = new Eps_Point();
            double dStartDir = 0.0;
            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(RadiusPnt, StartPnt, ref dStartDir);
            EPShared.eplGeoE_CalcPolarToXY(RadiusPnt, dStartDir + Direction * Delta / 2.0, Radius, ref midPoint);
            midPoint.z = (StartPnt.z + EndPnt.z) / 2.0;
            return Arc.Create(StartPnt.XYZ, EndPnt.XYZ, midPoint.XYZ);
        }
    }
}
