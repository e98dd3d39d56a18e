namespace Ixdalin.VideoSDK.ONVIFLib;

using global::System.Runtime.InteropServices;

internal sealed partial class _IRawEvents_EventProvider
{
    ~_IRawEvents_EventProvider() => this.DetachAll();

    /// <summary>
    /// Detaches every sink still advised and releases the connection point; the next add starts
    /// over with Init.
    /// </summary>
    private void DetachAll()
    {
        lock (this)
        {
            if (this.m_ConnectionPoint == null)
            {
                return;
            }

            foreach (_IRawEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
            {
                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
            }

            if (Marshal.IsComObject(this.m_ConnectionPoint))
            {
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
            }

            this.m_ConnectionPoint = null;
            this.m_aEventSinkHelpers = null;
        }
    }
}
