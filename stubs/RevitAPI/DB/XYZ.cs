// Stand-in for the host's API: a point or vector in model space (feet), with its math.
using System;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public const double Tolerance = 1e-9;

        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero => new XYZ(0, 0, 0);
        /// <summary>
        /// These are internal here, while Revit makes the basis vectors, Multiply, Divide,
        /// CrossProduct, Normalize, AngleTo, IsZeroLength and IsUnitLength public, so add-in code
        /// built against this stub cannot call them.
        /// </summary>
        internal static XYZ BasisX => new XYZ(1, 0, 0);
        internal static XYZ BasisY => new XYZ(0, 1, 0);
        internal static XYZ BasisZ => new XYZ(0, 0, 1);

        public double this[int index] => index == 0 ? X : index == 1 ? Y : Z;

        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        internal XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        internal XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;
        internal XYZ CrossProduct(XYZ source) =>
            new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double DistanceTo(XYZ source) => Subtract(source).GetLength();
        internal bool IsZeroLength() => GetLength() < Tolerance;
        internal bool IsUnitLength() => Math.Abs(GetLength() - 1) < 1e-9;

        internal XYZ Normalize()
        {
            double len = GetLength();
            return len < Tolerance ? Zero : Divide(len);
        }

        /// <summary>The angle (0..pi) between this vector and another.</summary>
        internal double AngleTo(XYZ source)
        {
            double d = GetLength() * source.GetLength();
            if (d < Tolerance) return 0;
            return Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(source) / d)));
        }

        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(XYZ source, double tolerance) =>
            Math.Abs(X - source.X) <= tolerance && Math.Abs(Y - source.Y) <= tolerance && Math.Abs(Z - source.Z) <= tolerance;

        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double d) => a.Multiply(d);
        public static XYZ operator *(double d, XYZ a) => a.Multiply(d);
        public static XYZ operator /(XYZ a, double d) => a.Divide(d);

        public override string ToString() =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z);
    }
}
