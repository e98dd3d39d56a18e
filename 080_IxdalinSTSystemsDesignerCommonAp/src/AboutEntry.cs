/*
 * A mutable property bag with three strings and two flags. It has no behaviour or validation of
 * its own.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public class AboutEntry
    {
        public string Header { get; set; }
        public string Text { get; set; }
        public bool IsExpandable { get; set; }

        public string ResourceName { get; set; }

        public bool IsRft { get; set; }
    }
}
