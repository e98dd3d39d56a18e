/*
 * A disposable report builder: it replaces placeholders from a dictionary, writes OutputData by
 * placeholder names, and saves to a path.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public interface IOutputReportBuilder : IDisposable
    {
        void SaveTo(String path);

        void ReplacePlaceHolders(Dictionary<String, String> placeHolderValues);

        /// <summary>
        /// columnProvider defaults to null, so callers may leave it out.
        /// </summary>
        void WriteOutputData<T>(OutputData<T> outputData, int groupsNestingLevel, String groupValuePlaceholder,
            String groupIndexPlaceholder, String itemIndexPlaceholder, String[] valuePlaceholders,
            IColumnProvider columnProvider = null);
    }
}
