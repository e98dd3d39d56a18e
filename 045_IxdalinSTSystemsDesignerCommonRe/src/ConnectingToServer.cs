/*
 * Long-operation screen whose message is the localized text for connecting to the server.
 */
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class ConnectingToServer : LongOperationViewModel
    {
        public ConnectingToServer() : base(Resources.ConnectingToServerMessage)
        {
        }
    }
}
