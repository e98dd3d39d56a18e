/*
 * Identity card number transformation that returns the given hex code unchanged, null included,
 * with no parsing or validation.
 */
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services.CardNumberTransformationProvider
{
    public class NullTransformation : ICardNumberTransformation
    {
        public string ConvertFromCodeToCardData(string hexCode)
        {
            return hexCode;
        }
    }
}
