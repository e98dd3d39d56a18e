/*
 * A mediator message whose only payload is its sender; receivers tell it apart by its type.
 */
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class UpdateModelAndRejectInvalidChangesMessage : MediatorMessage
    {
        public UpdateModelAndRejectInvalidChangesMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
