/*
 * Serves every Empleado row from the SQLSecundariaDbContext database through the shared in-memory
 * cache; GetAllEmpleados loads the table on its first call and then returns the cached list.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Domain.EntitiesSync;
using CRMPelmerel.Infraestructure.Persistence.SQLSecundaria;
using Microsoft.Extensions.Caching.Memory;

namespace CRMPelmerel.Infraestructure.Services;

public class EmpleadosProviderService : CacheProviderService<SQLSecundariaDbContext, Empleado>, IEmpleadosProviderService
{
    public EmpleadosProviderService(IMemoryCache memoryCache, IServiceScopeFactory scopeFactory) : base(memoryCache, scopeFactory)
    {
    }

    public Task<List<Empleado>> GetAllEmpleados()
    {
        return GetAll();
    }
}
