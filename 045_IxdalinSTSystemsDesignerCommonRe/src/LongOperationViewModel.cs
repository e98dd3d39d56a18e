/*
 * Read-only view model that only carries a status message for a long-running operation.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class LongOperationViewModel : BaseViewModel
    {
        private readonly string _message;

        /// <summary>
        /// Internal, so only types in this assembly, such as ConnectingToServer, can create one.
        /// </summary>
        internal LongOperationViewModel(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
