/*
 * Supplies all employees and a cache refresh that can be forced.
 */
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Application.Contracts.Services;

public interface IEmpleadosProviderService
{
    Task<List<Empleado>> GetAllEmpleados();
    Task RefreshCache(bool force);
}
