namespace Ixdalin.Utilities
{
    /// <summary>
    /// Subclass this type to create a message send to or received by the <see cref="Mediator" />.
    /// </summary>
    public abstract class MediatorMessage
    {
        /// <summary>
        /// Only subclasses can create messages. Mediator constrains its message types to this base.
        /// </summary>
        protected MediatorMessage() {
        }
    }
}
