// Stands in for Revit's geometry types (Autodesk.Revit.DB: XYZ, Curve, Line, Outline, BoundingBoxXYZ, Color,
// Location, LocationPoint). Lengths are in feet, as in Revit.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A point or vector.
    /// </summary>
    public class XYZ
    {
        public XYZ()
        {
        }

        public XYZ(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public static XYZ Zero
        {
            get { return new XYZ(0, 0, 0); }
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        public static XYZ operator +(XYZ a, XYZ b)
        {
            return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static XYZ operator -(XYZ a, XYZ b)
        {
            return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public bool IsAlmostEqualTo(XYZ other)
        {
            return Math.Abs(this.X - other.X) < 1e-9 && Math.Abs(this.Y - other.Y) < 1e-9 && Math.Abs(this.Z - other.Z) < 1e-9;
        }

        public override string ToString()
        {
            return "(" + this.X.ToString("R", CultureInfo.InvariantCulture) + ", " + this.Y.ToString("R", CultureInfo.InvariantCulture)
                + ", " + this.Z.ToString("R", CultureInfo.InvariantCulture) + ")";
        }

        internal static XYZ Min(XYZ a, XYZ b)
        {
            return new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        }

        internal static XYZ Max(XYZ a, XYZ b)
        {
            return new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }
    }

    /// <summary>
    /// A curve with two end points.
    /// </summary>
    public abstract class Curve
    {
        public abstract bool IsBound { get; }

        public abstract XYZ GetEndPoint(int index);
    }

    /// <summary>
    /// A straight line; Application.Create.NewLine makes one.
    /// </summary>
    public class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;
        private readonly bool bound;

        internal Line(XYZ start, XYZ end, bool bound)
        {
            this.start = start;
            this.end = end;
            this.bound = bound;
        }

        public override bool IsBound
        {
            get { return this.bound; }
        }

        public override XYZ GetEndPoint(int index)
        {
            if (0 == index)
                return this.start;
            if (1 == index)
                return this.end;
            throw new Autodesk.Revit.Exceptions.ArgumentException("index must be 0 or 1");
        }
    }

    /// <summary>
    /// An axis-aligned box given by two corners.
    /// </summary>
    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint)
        {
            this.MinimumPoint = minimumPoint;
            this.MaximumPoint = maximumPoint;
        }

        public XYZ MinimumPoint { get; set; }

        public XYZ MaximumPoint { get; set; }
    }

    /// <summary>
    /// An element's bounding box.
    /// </summary>
    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }

        public XYZ Max { get; set; }
    }

    /// <summary>
    /// An RGB colour.
    /// </summary>
    public class Color
    {
        public Color(byte red, byte green, byte blue)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }

        public byte Red { get; private set; }

        public byte Green { get; private set; }

        public byte Blue { get; private set; }
    }

    /// <summary>
    /// Where an element is placed.
    /// </summary>
    public abstract class Location
    {
    }

    /// <summary>
    /// A placement at one point (family instances).
    /// </summary>
    public class LocationPoint : Location
    {
        internal LocationPoint(XYZ point)
        {
            this.Point = point;
        }

        public XYZ Point { get; internal set; }
    }
}
