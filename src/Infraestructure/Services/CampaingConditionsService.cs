/*
 * Selects the clients or employees that satisfy a campaign's conditions by filtering the full
 * cached lists in memory. The campaign variants also drop rows that have no email address.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Infraestructure.Services;

public class CampaingConditionsService : ICampaingConditionsService
{
    private readonly CrmDbContext _context;
    private readonly IClientsProviderService _clientsProviderService;
    private readonly IEmpleadosProviderService _empleadosProviderService;

    public CampaingConditionsService(CrmDbContext context, IClientsProviderService clientsProviderService, IEmpleadosProviderService empleadosProviderService)
    {
        _context = context;
        _clientsProviderService = clientsProviderService;
        _empleadosProviderService = empleadosProviderService;
    }

    public async Task<List<Cliente>> GetClients(IEnumerable<CreateCampaingConditionDTO> conditions)
    {
        return await Filter(await _clientsProviderService.GetAllClientsUnfiltered(), conditions);
    }

    public async Task<List<Empleado>> GetEmployees(IEnumerable<CreateCampaingConditionDTO> conditions)
    {
        return await Filter(await _empleadosProviderService.GetAllEmpleados(), conditions);
    }

    public async Task<List<Cliente>> GetClientsForCampaing(CampaingDTO campaing)
    {
        return (await GetClients(campaing.CampaingConditions)).Where(c => !string.IsNullOrEmpty(c.Mail)).ToList();
    }

    public async Task<List<Empleado>> GetEmployeesFromCampaing(CampaingDTO campaing)
    {
        return (await GetEmployees(campaing.CampaingConditions)).Where(e => !string.IsNullOrEmpty(e.Email)).ToList();
    }

    /// <summary>
    /// Conditions that share a ConditionId are alternatives, and conditions with different ids must
    /// all hold. So "1=asuncion;1=luque" keeps rows that match either value, while
    /// "1=asuncion;2=centro" keeps only rows that match one value of each id. Comparison is on the
    /// property's ToString, ignoring case, and a null property never matches. With no conditions,
    /// All over zero groups is true and every row is kept.
    /// </summary>
    private async Task<List<T>> Filter<T>(IEnumerable<T> rows, IEnumerable<CreateCampaingConditionDTO> conditions)
    {
        // Maps each condition id to the name of the property it filters; an id missing from this
        // table makes the lookup below throw KeyNotFoundException.
        var fields = await _context.Conditions.ToDictionaryAsync(c => c.Id, c => c.Field);
        var groups = conditions
            .GroupBy(c => c.ConditionId)
            .Select(g => (Property: typeof(T).GetProperty(fields[g.Key])!, Values: g.Select(c => c.Value).ToList()))
            .ToList();

        return rows
            .Where(row => groups.All(g => g.Values.Any(v => string.Equals(g.Property.GetValue(row)?.ToString(), v, StringComparison.OrdinalIgnoreCase))))
            .ToList();
    }
}
