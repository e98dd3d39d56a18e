// Stand-in for a MAP panel (a device): the panel's in-memory state (areas, points, outputs,
// system users, panel users) and what each command does to it.
using System;
using System.Collections.Generic;
using Ixdalin.MAP.Communication.Common;

namespace MapPanel
{
    public class Panel
    {
        public class Area { public byte ArmingState; public byte ReadyToArm = 0x07; public byte Mode; }
        public class Point { public byte LogicalState; public bool Bypassed; public bool Blocked; }
        public class Output { public byte Pattern = (byte)OutputPatternTypes.Off; }

        // SIIDs as on the wire: panel 1, node 1, type, number, sub-number
        public static readonly byte[] Area1 = Siid(SIIDTypes.Area, 1);
        public static readonly byte[] Point1 = Siid(SIIDTypes.Point, 1);
        public static readonly byte[] Point2 = Siid(SIIDTypes.Point, 2);
        public static readonly byte[] Output1 = Siid(SIIDTypes.Output, 1);

        public readonly Dictionary<string, Area> Areas = new Dictionary<string, Area>();
        public readonly Dictionary<string, Point> Points = new Dictionary<string, Point>();
        public readonly Dictionary<string, Output> Outputs = new Dictionary<string, Output>();
        /// <summary>System users (SystemUserTypes) → active state and passcode.</summary>
        public readonly Dictionary<byte, KeyValuePair<bool, string>> SystemUsers = new Dictionary<byte, KeyValuePair<bool, string>>();
        /// <summary>Panel users: first field of the user record (its key) → the record as AddUser sent it.</summary>
        public readonly SortedDictionary<string, string> Users = new SortedDictionary<string, string>();
        public readonly object Sync = new object();
        /// <summary>How far the panel's clock is from this machine's: SetSystemTime sets it, RequestSystemTime answers with it.</summary>
        public TimeSpan TimeOffset;

        public Panel()
        {
            Areas[Key(Area1)] = new Area();
            Points[Key(Point1)] = new Point();
            Points[Key(Point2)] = new Point();
            Outputs[Key(Output1)] = new Output();
            SystemUsers[(byte)SystemUserTypes.DefaultInstaller] = new KeyValuePair<bool, string>(true, "1234");
            SystemUsers[(byte)SystemUserTypes.RPSUser] = new KeyValuePair<bool, string>(false, "000000");
        }

        public static byte[] Siid(SIIDTypes type, ushort number)
        {
            return new byte[] { 1, 1, (byte)((ushort)type >> 8), (byte)type, (byte)(number >> 8), (byte)number, 0, 0 };
        }

        public static string Key(byte[] siid)
        {
            return BitConverter.ToString(siid);
        }

        /// <summary>The SIIDs of the panel in text form, e.g. 1.1.Area.000001.000.</summary>
        public IEnumerable<string> Siids()
        {
            foreach (string key in Areas.Keys)
                yield return Text(key);
            foreach (string key in Points.Keys)
                yield return Text(key);
            foreach (string key in Outputs.Keys)
                yield return Text(key);
        }

        private static string Text(string key)
        {
            string[] hexBytes = key.Split('-');
            Func<int, int> byteAt = i => System.Convert.ToInt32(hexBytes[i], 16);
            return String.Format("{0}.{1}.{2}.{3:000000}.{4:000}", byteAt(0), byteAt(1), (SIIDTypes)((byteAt(2) << 8) + byteAt(3)), (byteAt(4) << 8) + byteAt(5), (byteAt(6) << 8) + byteAt(7));
        }
    }
}
