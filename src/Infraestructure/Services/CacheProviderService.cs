/*
 * Keeps one in-memory copy of a whole entity table, keyed by the entity type, so each subclass can
 * serve repeated reads without going back to its database. GetAll loads the table on first use,
 * and RefreshCache(true) reloads it whether or not it is already cached.
 */
using Microsoft.Extensions.Caching.Memory;

namespace CRMPelmerel.Infraestructure.Services;

public abstract class CacheProviderService<TContext, TEntity> where TContext : DbContext where TEntity : class
{
    private readonly IMemoryCache _memoryCache;
    private readonly IServiceScopeFactory _scopeFactory;

    protected CacheProviderService(IMemoryCache memoryCache, IServiceScopeFactory scopeFactory)
    {
        _memoryCache = memoryCache;
        _scopeFactory = scopeFactory;
    }

    protected async Task<List<TEntity>> GetAll()
    {
        await RefreshCache(false);
        return _memoryCache.Get<List<TEntity>>(typeof(TEntity))!;
    }

    public async Task RefreshCache(bool force)
    {
        if (!force && _memoryCache.TryGetValue(typeof(TEntity), out _))
        {
            return;
        }

        // A new scope yields a context that belongs to this load alone and is disposed with it.
        using var scope = _scopeFactory.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<TContext>();
        _memoryCache.Set(typeof(TEntity), await context.Set<TEntity>().AsNoTracking().ToListAsync());
    }
}
