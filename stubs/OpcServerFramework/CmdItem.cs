// Stand-in for the OPC server framework's detector-type registry (namespace OpcServerFrameworkImpl).
using System.Collections.Generic;
using OpcServerFramework;

namespace OpcServerFrameworkImpl
{
    /// <summary>
    /// The detector types of the server: the kinds of items with their commands.
    /// </summary>
    public static class CmdItem
    {
        private static readonly object TypesLock = new object();
        private static readonly List<IDetectorType> Types = new List<IDetectorType>();
        private static readonly IDetectorType Error = new DetectorType("Error");

        /// <summary>Kind of the item that tells that the server lost its devices.</summary>
        public static IDetectorType ErrorDetectorType { get { return Error; } }

        public static IDetectorType CreateNewDetectorType(string name)
        {
            var detectorType = new DetectorType(name);
            lock (TypesLock)
            {
                Types.Add(detectorType);
            }
            return detectorType;
        }
    }
}
