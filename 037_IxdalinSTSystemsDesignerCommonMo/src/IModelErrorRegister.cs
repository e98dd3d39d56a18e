namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Registers the errors model rules find on nodes; they are committed with the transaction
    /// (and undone with it) and shown in the error list, where a view navigates to them.
    /// </summary>
    public interface IModelErrorRegister
    {
        void Register(
            Node node,
            string propertyId,
            string sourceId,
            string message,
            ErrorTypes type = ErrorTypes.Warning | ErrorTypes.Error,
            INavigationalView view = null,
            DistributionActionTypes action = DistributionActionTypes.None);

        void RegisterOrNot(
            bool condition,
            Node node,
            string property,
            string sourceId,
            Func<string> message,
            INavigationalView view = null,
            DistributionActionTypes action = DistributionActionTypes.None);

        void RegisterErrorForceView(Node node, string propertyId, string sourceId, string message, string viewName = null);

        void Unregister(Node node, string sourceId);

        void UnregisterUnrootedNode(Node node);
    }
}
