/*
 * Strips connections with interface ids 352 and 353 from NZM nodes (product id 10) in projects
 * loaded from files at or before version 4.5. ValidateStorage gates on the file version, then
 * CheckStorage rewrites the Connections of each NZM node. Other nodes are untouched, and the same
 * storage instance is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateNzmConnectionsStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.5";
        private const int NzmProductId = 10;
        private readonly IProjectFileHandler _projectFileHandler;
        private readonly List<int> _wrongInterfaceIdsForNzm = new List<int> { 352, 353 };

        public UpdateNzmConnectionsStorageValidator(IProjectFileHandler projectFileHandler)
        {
            _projectFileHandler = projectFileHandler;
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                CheckStorage(storage);
            }

            return storage;
        }

        private void CheckStorage(Storage storage)
        {
            storage.Nodes.Where(n => n.ProductId == NzmProductId).ToList()
                .ForEach(nzmNode => RemoveWrongConnectionsToNzm(nzmNode));
        }

        private void RemoveWrongConnectionsToNzm(NodeStorage nzmNode)
        {
            // Builds a new array instead of editing the old one, so a node whose connections all
            // match ends with an empty array. The remaining connections keep their order.
            nzmNode.Connections = nzmNode.Connections.Where(i => !_wrongInterfaceIdsForNzm.Any(l => l == i.InterfaceId)).ToArray();
        }
    }
}
