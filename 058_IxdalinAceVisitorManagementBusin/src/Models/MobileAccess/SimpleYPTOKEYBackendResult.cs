/*
 * Registration server reply; update and delete treat an empty Result as failure.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class SimpleYPTOKEYBackendResult
    {
        public string Result { get; set; }
    }
}
