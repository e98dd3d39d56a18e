using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services.CardNumberTransformationProvider
{
    /// <summary>
    /// Creates a new IxdalinCode for each call and delegates the conversion to it.
    /// </summary>
    public class IxdalinCodeTransformation : ICardNumberTransformation
    {
        public string ConvertFromCodeToCardData(string hexCode)
        {
            var ixdalinCode = new IxdalinCode();
            return ixdalinCode.ConvertFromCodeToCardData(hexCode);
        }
    }
}
