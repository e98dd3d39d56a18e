/*
 * A mediator message whose only payload is the object that sent it.
 */
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class RejectModelChangesMessage : MediatorMessage
    {
        public RejectModelChangesMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
