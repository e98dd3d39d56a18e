/*
 * Supplies a computer signature fixed at construction instead of one read from the machine.
 */
using Ixdalin.ST.SystemsDesigner.Common.Registration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class StaticSystemInformationProvider : ISystemInformationProvider
    {
        public StaticSystemInformationProvider(string computerSignature)
        {
            this.ComputerSignature = computerSignature;
        }

        public string ComputerSignature { get; }
    }
}
