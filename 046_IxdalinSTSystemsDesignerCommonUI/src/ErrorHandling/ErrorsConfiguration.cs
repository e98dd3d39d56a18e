/*
 * Holds a single settable string setting named Mailto, with no logic.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling
{
    public class ErrorsConfiguration
    {
        public string Mailto { get; set; }
    }
}
