namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    #region Using

    using System;
    using System.IO;
    using System.Text;

    #endregion

    /// <summary>
    ///     This class was introduced to resolve the error DataAccessViolationException
    ///     which was problematic to be solved with regular log4net mechanism.
    /// </summary>
    internal static class CriticalLogger
    {
        #region Constant

        private const string CrashLogExtension = ".txt";

        #endregion

        public static void Write(string message)
        {
            try
            {
                // One file per call, named by a new GUID in the current working directory, so
                // repeated crashes never overwrite each other. Only IOException is swallowed;
                // other failures still propagate.
                File.WriteAllText(Guid.NewGuid() + CrashLogExtension, $"{DateTime.Now} {message}", Encoding.UTF8);
            }
            catch (IOException)
            {
                // please no exception
            }
        }
    }
}
