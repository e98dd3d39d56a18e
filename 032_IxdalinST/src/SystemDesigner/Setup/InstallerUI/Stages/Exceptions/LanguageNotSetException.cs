/*
 * Thrown when the language stage moves forward with no language code selected; the message comes
 * from Resources.
 */
using System;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions
{
    [Serializable]
    public class LanguageNotSetException : Exception
    {
        public LanguageNotSetException() 
            : base(Resources.LanguageNotSetExceptionMessage)
        {
        }
    }
}
