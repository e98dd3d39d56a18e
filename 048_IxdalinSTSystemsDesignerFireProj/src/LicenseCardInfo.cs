/*
 * Wraps a name as an address card that has no card and a detection-point count of -1, and prints
 * as that name.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class LicenseCardInfo : AddressCardInfo
    {
        public LicenseCardInfo(string name)
        {
            Name = name;
            DetectionPoints = -1;
            Card = null;
        }
        public string Name { get; }
        public override string ToString()
        {
            return Name;
        }
    }
}
