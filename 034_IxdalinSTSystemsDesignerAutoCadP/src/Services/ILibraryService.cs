using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>Builds the block library of the Systems Designer products.</summary>
    public interface ILibraryService
    {
        string SsdLibraryPath { get; }
        void CreateBlocks();
        List<BlockModel> GetAllBlocksFromSsdLibrary();
        bool EnrichBlockWithSsdAttributes(BlockModel documentBlock, BlockModel ssdBlock, bool isUpdate);
    }
}
