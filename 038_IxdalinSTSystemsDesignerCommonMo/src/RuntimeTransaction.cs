/*
 * Names a runtime transaction and carries its search context and pipeline flag; disposing it
 * commits it through the owning Runtime, so a using block over it marks the transaction's end.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class RuntimeTransaction : IRuntimeTransaction
    {
        private Runtime _runtime;

        public RuntimeTransaction(string name, Runtime runtime)
        {
            _runtime = runtime;
            Name = name;
        }

        public SearchContext Context { get ; set ; }

        public bool Pipeline { get; set ; }

        public string Name { get; }

        public void Dispose()
        {
            _runtime.CommitTransaction(this);
        }
    }
}
