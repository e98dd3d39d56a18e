/*
 * Contract for turning a hex code string into card data text.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface ICardNumberTransformation
    {
        string ConvertFromCodeToCardData(string hexCode);
    }
}
