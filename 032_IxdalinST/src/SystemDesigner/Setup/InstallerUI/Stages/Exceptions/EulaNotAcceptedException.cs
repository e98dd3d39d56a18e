/*
 * Thrown when leaving the EULA stage without accepting; the message comes from a Resources entry.
 */
using System;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions
{
	[Serializable]
	public class EulaNotAcceptedException : Exception
	{
		public EulaNotAcceptedException() 
            : base(Resources.EulaNotAcceptedExceptionMessage)
		{
		}
	}
}
