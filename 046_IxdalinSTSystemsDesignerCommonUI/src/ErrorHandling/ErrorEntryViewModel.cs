/*
 * Plain data holder pairing one ErrorEntry with three settable boolean flags and an
 * ErrorsViewModel parent; it holds no logic.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling
{
    public class ErrorEntryViewModel
    {
        public bool Removable { get; set; }
        public bool Navigatable { get; set; }
        public bool Copyable { get; set; }
        public ErrorsViewModel Parent { get; set; }
        public ErrorEntry ErrorEntry { get; set; }
    }
}
