namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IStartTransactionHandler
    {
        void SetSelectorState(SelectorState state);

        /// <summary>
        /// Lets a handler veto starting a transaction of the given name.
        /// </summary>
        bool CanStartTransaction(string name);
    }
}
