/*
 * Marks a controller class or action method with an ApiSegment value, which
 * ApiSegmentMatcherPolicy reads as IApiSegmentMetadata from endpoint metadata. At most one may be
 * applied to a target, and derived classes do not inherit it.
 */
namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Segment attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class ApiSegmentAttribute : Attribute, IApiSegmentMetadata
    {
        /// <summary>
        /// The segment can only be set through this constructor argument, because Segment has no
        /// setter and cannot be given as a named argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", Justification = "Definition through constructor")]
        [SuppressMessage("Microsoft.Design", "CS8775:Member must have a non-null value when exiting in some condition.", Justification = "Definition through constructor")]
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Definition through constructor")]
        public ApiSegmentAttribute(ApiSegment apiAudience)
        {
            this.Segment = apiAudience;
        }

        /// <summary>
        /// Gets <see cref="ApiSegment"/> for controller.
        /// </summary>
        public ApiSegment Segment { get; }
    }
}
