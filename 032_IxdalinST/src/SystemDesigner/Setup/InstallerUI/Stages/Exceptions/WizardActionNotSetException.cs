/*
 * Thrown when the uninstall/repair stage moves forward while Data.WizardAction has no value; the
 * message comes from Resources.
 */
using System;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions
{
    [Serializable]
    public class WizardActionNotSetException : Exception
    {
        public WizardActionNotSetException() 
            : base(Resources.SetupWizardActionNotSetExceptionMessage)
        {
        }
    }
}
