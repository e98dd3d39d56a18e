/*
 * Creates instances by reflection from a type name or a Type and casts them to T. Name-based
 * overloads resolve the type with Type.GetType, case-sensitive and throwing when the type is not
 * found. That lookup runs outside the try blocks, so its errors surface unwrapped. Creation then
 * either calls a public parameterless constructor or lets InvokeMember pick a constructor, public
 * or not, that matches the arguments. Failures during creation are wrapped in
 * ObjectCreatorException.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Ixdalin.Utilities
{
    public static class ObjectCreator
    {
        public static T CreateObject<T>(string typeName, object? creationContext)
        {
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentException("Type name must be a non-empty string.");

            return CreateObject<T>(GetType(typeName), creationContext);
        }

        public static T CreateObject<T>(string typeName, object?[]? args)
        {
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentException("Type name must be a non-empty string.");

            var type = GetType(typeName);
            // Null args fall back to the parameterless-constructor path of the Type overload.
            if (args == null)
                return CreateObject<T>(type!, (object?)null);
            try
            {
                // DeclaredOnly plus NonPublic allows the type's own private and protected
                // constructors to be chosen; the default binder matches them against the runtime
                // types of args.
                BindingFlags flags = BindingFlags.CreateInstance | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var invokedObject = type!.InvokeMember(string.Empty, flags, null!, null!, args, CultureInfo.CurrentCulture);
                return (T)invokedObject;
            }
            catch (Exception ex)
            {
                throw new ObjectCreatorException("Failed by create object", ex);
            }
        }

        public static T CreateObject<T>(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentException("Type name must be a non-empty string.");

            // Passes null args, which leads to the parameterless constructor.
            return CreateObject<T>(typeName, (object?[]?)null);
        }

        public static Type? GetType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                throw new ArgumentException("Type name must be a non-empty string.");

            bool throwOnError = true;
            bool ignoreCase = false;
            // Type.GetType needs an assembly-qualified name for types outside the calling assembly
            // and the core library.
            return Type.GetType(typeName, ignoreCase: ignoreCase, throwOnError: throwOnError);
        }

        public static T CreateObject<T>(Type type, object? creationContext)
        {
            if (type == null)
                throw new ArgumentException("Type must be a non-zero object.");
            try
            {
                // GetConstructor(Type[0]) finds only a public parameterless constructor. Without
                // one, createdObject stays null: the cast returns null for a reference T but
                // throws for a value type, and that exception is wrapped.
                if (creationContext == null)
                {
                    object? createdObject = null;
                    var constructor = type.GetConstructor(new Type[0]);
                    if (null != constructor)
                        createdObject = constructor.Invoke(null);
                    return (T)createdObject!;
                }

                // A non-null context is passed as the only constructor argument.
                object?[] args = new object?[] { creationContext };
                BindingFlags flags = BindingFlags.CreateInstance | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var invokedObject = type.InvokeMember(string.Empty, flags, null!, null!, args, CultureInfo.CurrentCulture);
                return (T)invokedObject;
            }
            catch (Exception ex)
            {
                throw new ObjectCreatorException("Failed by create object", ex);
            }
        }
    }
}
