/*
 * Serves every Cliente row from the SqlServerRepoDbContext database through the shared in-memory
 * cache; GetAllClientsUnfiltered loads the table on its first call and then returns the cached
 * list.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Domain.EntitiesSync;
using CRMPelmerel.Infraestructure.Persistence.SqlServerRepo;
using Microsoft.Extensions.Caching.Memory;

namespace CRMPelmerel.Infraestructure.Services;

public class ClientsProviderService : CacheProviderService<SqlServerRepoDbContext, Cliente>, IClientsProviderService
{
    public ClientsProviderService(IMemoryCache memoryCache, IServiceScopeFactory scopeFactory) : base(memoryCache, scopeFactory)
    {
    }

    public Task<List<Cliente>> GetAllClientsUnfiltered()
    {
        return GetAll();
    }
}
