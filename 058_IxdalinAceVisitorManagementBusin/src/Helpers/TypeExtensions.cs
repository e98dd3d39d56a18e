/*
 * Collects the values of a type's public constant fields of type T, inherited ones included;
 * static readonly fields are left out because they are not literals.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class TypeExtensions
    {
        public static List<T> GetAllPublicConstantValues<T>(this Type type)
        {
            return type
                .GetFields(System.Reflection.BindingFlags.Static
                    | System.Reflection.BindingFlags.FlattenHierarchy
                    | System.Reflection.BindingFlags.Public)
                .Where(fi => fi.IsLiteral
                    && !fi.IsInitOnly
                    && fi.FieldType == typeof(T))
                .Select(x => (T)x.GetRawConstantValue()!)
                .ToList();
        }
    }
}
