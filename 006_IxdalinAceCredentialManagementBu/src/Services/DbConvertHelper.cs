using System.Data;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    public static class DbConvertHelper
    {
        /// <summary>
        /// One-column table (column named after the element type's use, e.g. FileID) holding the
        /// list, for a table-valued SQL parameter.
        /// </summary>
        public static DataTable List2DataTable<T>(IEnumerable<T> list, string name)
        {
            var table = new DataTable(name);
            table.Columns.Add("FileID", typeof(T));
            foreach (var item in list)
            {
                table.Rows.Add(item);
            }
            return table;
        }
    }
}
