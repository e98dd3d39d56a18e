/*
 * Defines a marker attribute for classes. Uses of it are kept only when EMBED is defined.
 */
namespace Microsoft.CodeAnalysis
{
    [global::System.Diagnostics.Conditional(("EMBED"))]
    [global::System.AttributeUsage(global::System.AttributeTargets.Class)]
    internal sealed class EmbeddedAttribute : global::System.Attribute { }
}
