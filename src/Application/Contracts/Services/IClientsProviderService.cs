/*
 * Supplies the full client list and a cache refresh that can be forced.
 */
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Application.Contracts.Services;

public interface IClientsProviderService
{
    Task<List<Cliente>> GetAllClientsUnfiltered();
    Task RefreshCache(bool force);
}
