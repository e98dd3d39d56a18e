/*
 * Returns the instance of an entity or enumeration that the context can use: the object itself if
 * it is already tracked, otherwise the one found by its key.
 */
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Infrastructure.Extensions;

internal static class EntityFrameworkExtensions
{
    public static Task<T?> TryGetSafeAssociatedEnumeration<T>(
        this DbContext context, T entity, CancellationToken cancellationToken = default)
        where T : Enumeration
        => TryGetSafeAssociatedEntityInternal(context, entity, entity.Id, cancellationToken);

    public static Task<T?> TryGetSafeAssociatedEntity<T>(
        this DbContext context, T entity, CancellationToken cancellationToken = default)
        where T : Entity
        => TryGetSafeAssociatedEntityInternal(context, entity, entity.Id, cancellationToken);

    private static async Task<T?> TryGetSafeAssociatedEntityInternal<T, TKey>(
        DbContext context, T entity, TKey id, CancellationToken cancellationToken) where T : class
    {
        var trackedEntity = context.Entry(entity);

        // For a detached object, FindAsync returns an already tracked instance with the same key
        // or loads one from the database, so a second instance with that key is not attached; it
        // gives null when no row exists.
        return !trackedEntity.State.Equals(EntityState.Detached)
            ? trackedEntity.Entity
            : await context.Set<T>().FindAsync(new object?[] { id }, cancellationToken);
    }
}
