/*
 * Selects how card code data is turned into card data.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Enums
{
    public enum CardNumberTransformationEnum
    {
        NullTransformation, //no transformation
        IxdalinCode
    }
}
