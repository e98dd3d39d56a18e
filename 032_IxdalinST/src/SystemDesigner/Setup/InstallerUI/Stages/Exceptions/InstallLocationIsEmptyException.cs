/*
 * Thrown by the install location stage when it moves forward with a null or empty location; the
 * message comes from Resources.
 */
using System;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions
{
	[Serializable]
	public class InstallLocationIsEmptyException : Exception
	{
		public InstallLocationIsEmptyException()
			: base(Resources.InstallLocationNotSetExceptionMessage)
		{
		}
	}
}
