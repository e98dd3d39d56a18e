/*
 * Supplies the application id and base URL, and loads and saves stored update lists.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public interface IUpdatesHost
    {
        string ApplicationId { get; }

        List<UpdateDataDTO> ReadStoredUpdates();

        void StoreUpdatesData(List<UpdateDataDTO> updates);

        string ReadBaseUrl();
    }
}
