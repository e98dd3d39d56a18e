/*
 * Sorts a backup-information query by a chosen column and direction. The public extension forwards
 * to ApplyOrder, which sorts ascending only when the direction is exactly Ascending; null or any
 * other value falls back to descending. Each sorter maps the column to a metadata key, with None
 * treated like CreationDate, so the default is descending by date. An unlisted column value
 * returns the query unsorted. The ordering is composed onto the IQueryable, so it is applied
 * wherever the query is finally evaluated.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Extensions
{
  internal static class BackupQueryExtensions
  {
    public static IQueryable<BackupInformation> OrderByCriteria(this IQueryable<BackupInformation> query,
                                                                BackupOrderColumn criteria,
                                                                SortingDirections? direction)
      => ApplyOrder(query, criteria, direction);

    /// <summary>
    /// Order query by given criteria ascending/descending
    /// </summary>
    /// <param name="query">The query.</param>
    /// <param name="criteria">The criteria.</param>
    /// <param name="direction">The direction.</param>
    private static IQueryable<BackupInformation> ApplyOrder(IQueryable<BackupInformation> query,
                                                            BackupOrderColumn criteria,
                                                            SortingDirections? direction)
      => direction switch
      {
        SortingDirections.Ascending => SortAscending(query, criteria),
        _ => SortDescending(query, criteria),
      };

    /// <summary>
    /// OperationType sorts on the IsAutomaticBackup boolean, so ascending puts entries whose flag
    /// is false before those where it is true.
    /// </summary>
    private static IQueryable<BackupInformation> SortAscending(IQueryable<BackupInformation> query,
                                                               BackupOrderColumn criteria)
      => criteria switch
      {
        BackupOrderColumn.None => query.OrderBy(x => x.MetaData.Date),
        BackupOrderColumn.UserName => query.OrderBy(x => x.MetaData.Username),
        BackupOrderColumn.CreationDate => query.OrderBy(x => x.MetaData.Date),
        BackupOrderColumn.OperationType => query.OrderBy(x => x.MetaData.IsAutomaticBackup),
        _ => query
      };

    /// <summary>
    /// Mirrors the ascending sorter key for key; for OperationType, entries with IsAutomaticBackup
    /// true come first.
    /// </summary>
    private static IQueryable<BackupInformation> SortDescending(IQueryable<BackupInformation> query,
                                                                BackupOrderColumn criteria)
      => criteria switch
      {
        BackupOrderColumn.None => query.OrderByDescending(x => x.MetaData.Date),
        BackupOrderColumn.UserName => query.OrderByDescending(x => x.MetaData.Username),
        BackupOrderColumn.CreationDate => query.OrderByDescending(x => x.MetaData.Date),
        BackupOrderColumn.OperationType => query.OrderByDescending(x => x.MetaData.IsAutomaticBackup),
        _ => query
      };
  }
}
