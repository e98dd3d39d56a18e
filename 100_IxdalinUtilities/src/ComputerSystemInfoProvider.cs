/*
 * Answers questions about the local machine by reading its OEM model and SKU through
 * CimOemInfoProvider and looking them up in the tables given to the constructor. Every public
 * query reads the OEM info again, so nothing is cached between calls. TryGetLocalStorageType
 * checks the SKU map first and falls back to the model map. IsRunningOnABox needs only the model
 * to be a key of the model map. ShouldLocalMvsBeAdded compares the model, ignoring case, against
 * the supported-model list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace Ixdalin.Utilities
{
    public class ComputerSystemInfoProvider
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (ComputerSystemInfoProvider));
        private readonly IDictionary<string, string> allInOneBoxModels;
        private readonly IDictionary<string, string> systemSKUToStorageTypeMap;
        private readonly List<string> boxesWithMvsSupport;

        public ComputerSystemInfoProvider(IDictionary<string, string> allInOneBoxModels, IDictionary<string, string> systemSKUToStorageTypeMap, IEnumerable<string> boxesWithMvsSupport)
        {
            // This argument is checked before the other two, so when several are null, this one is
            // reported.
            if (boxesWithMvsSupport == null)
            {
                throw new ArgumentNullException(nameof(boxesWithMvsSupport));
            }

            this.allInOneBoxModels = allInOneBoxModels ?? throw new ArgumentNullException(nameof(allInOneBoxModels));
            this.systemSKUToStorageTypeMap = systemSKUToStorageTypeMap ?? throw new ArgumentNullException(nameof(systemSKUToStorageTypeMap));
            // The sequence is enumerated once into a private list, so later changes to the
            // caller's collection are not seen here.
            this.boxesWithMvsSupport = new List<string>(boxesWithMvsSupport);
        }

        public bool TryGetLocalStorageType(out string localStorageType)
        {
            OemInfo oemInfo = GetOemInfo();
            // The SKU mapping wins: when both the SKU and the model have entries, the SKU's
            // storage type is returned.
            if (systemSKUToStorageTypeMap.TryGetValue(oemInfo.SKU, out localStorageType))
            {
                return true;
            }

            // On a miss in both maps, this second lookup sets the out value and returns false.
            return allInOneBoxModels.TryGetValue(oemInfo.Model, out localStorageType);
        }

        public bool IsRunningOnABox()
        {
            return allInOneBoxModels.ContainsKey(GetComputerSystemModel());
        }

        public string GetComputerSystemModel()
        {
            string computerModel = GetOemInfo().Model;
            Logger.DebugFormat("computerModel: {0}", computerModel);
            return computerModel;
        }

        private static OemInfo GetOemInfo()
        {
            // A new provider is created on each call, so each query reflects a fresh read.
            return new CimOemInfoProvider().GetOemInfo();
        }

        public bool ShouldLocalMvsBeAdded()
        {
            var computerModel = GetComputerSystemModel();
            // This comparison ignores case, unlike the dictionary lookups, which use whatever
            // comparer the dictionaries were built with.
            return boxesWithMvsSupport.Any(s => string.Compare(s, computerModel, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }
}
