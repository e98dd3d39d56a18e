// Stand-in for the CAD host's runtime types (the CAD program cannot run here): error statuses, the
// host exception, run-time classes of database objects, the command attribute and the plug-in entry
// interface, written from the plug-in's calls.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Runtime
{
    public enum ErrorStatus
    {
        OK = 0,
        FileNotFound = 400,
        NoActiveTransactions = 401,
        OnLockedLayer = 402,
        LockViolation = 403,
        InvalidDwgVersion = 433,
        KeyNotFound = 434,
        NullObjectId = 435,
        WasErased = 436
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString())
        {
            ErrorStatus = errorStatus;
        }

        public ErrorStatus ErrorStatus { get; }
    }

    /// <summary>The run-time class of a database object type; one instance per type.</summary>
    public class RXClass
    {
        static readonly Dictionary<Type, RXClass> Classes = new Dictionary<Type, RXClass>();

        RXClass(Type type) => Type = type;

        public Type Type { get; }

        public string Name => Type.Name;

        public static RXClass GetClass(Type type)
        {
            lock (Classes)
            {
                if (!Classes.TryGetValue(type, out var rxClass))
                {
                    Classes[type] = rxClass = new RXClass(type);
                }
                return rxClass;
            }
        }
    }

    public abstract class RXObject
    {
        public static RXClass GetClass(Type type) => RXClass.GetClass(type);
    }

    /// <summary>Marks a method the host runs when the user types its command name.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) => GlobalName = globalName;

        public string GlobalName { get; }
    }

    /// <summary>The class of a plug-in that the host creates on load and on shut-down.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public override string ToString() => $"({X},{Y},{Z})";
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByAci = 195
    }

    public sealed class Color
    {
        Color(ColorMethod colorMethod, short colorIndex, System.Drawing.Color colorValue)
        {
            ColorMethod = colorMethod;
            ColorIndex = colorIndex;
            ColorValue = colorValue;
        }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public System.Drawing.Color ColorValue { get; }

        /// <summary>Index 7 is white, 0 is "by block"; other indexes map to black here.</summary>
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
            => new Color(colorMethod, colorIndex, colorIndex == 7 ? System.Drawing.Color.White : System.Drawing.Color.Black);
    }
}
