namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    /// <summary>
    /// Represents a Web API segment.
    /// </summary>
    public enum ApiSegment
    {
        /// <summary>
        /// Audience used publicly.
        /// </summary>
        FrontChannel = 1,

        /// <summary>
        /// Audience used in inter system communication.
        /// </summary>
        BackChannel = 2
    }

    /// <summary>
    /// Metadata to represent an Api controller segment.
    /// </summary>
    public interface IApiSegmentMetadata
    {
        /// <summary>
        /// The audience for the controller.
        /// </summary>
        ApiSegment Segment { get; }
    }
}
