/*
 * Signals that the installer's expected install-path registry key is missing.
 */
using System;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    [Serializable]
    public class BrokenBundleStateException : Exception
    {
        public BrokenBundleStateException()
        {
        }
    }
}
