namespace Ixdalin.Frontend.Framework.Common
{
    /// <summary>
    /// Priority of work handed to an <see cref="IGuiThreadDispatcher"/>, lowest first.
    /// </summary>
    public enum ThreadDispatcherPriority
    {
        Inactive,
        SystemIdle,
        ApplicationIdle,
        ContextIdle,
        Background,
        Input,
        Loaded,
        Render,
        DataBind,
        Normal,
        Send
    }
}
