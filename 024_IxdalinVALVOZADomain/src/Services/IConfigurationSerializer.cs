/*
 * Declares a conversion of objects to strings and back, with the target Type given on each call.
 */
namespace Ixdalin.VALVOZA.Domain.Services;

public interface IConfigurationSerializer
{
    string Serialize(object value, Type type);

    object? Deserialize(string value, Type type);
    
    /// <summary>
    /// The same as the string overload, but reads from bytes; both may return null.
    /// </summary>
    object? Deserialize(byte[] value, Type type);
} 
