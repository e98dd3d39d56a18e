/*
 * Confirmation popup made from a message alone, passing null and PopupResults.Ok to its base.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class ErrorPopup : ConfirmationPopup
    {
        public ErrorPopup(string message, ILogger logger)
            : base(message, null, PopupResults.Ok, logger)
        {
        }
    }
}
