/*
 * Internal contract converting cursor text between plain and encoded string forms.
 */
namespace Ixdalin.VALVOZA.Common.Services
{
    internal interface ICursorSerializer
    {
        string Decode(string encodedText);
        string Encode(string plainText);
    }
}
