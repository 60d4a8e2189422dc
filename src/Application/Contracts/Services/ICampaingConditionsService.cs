/*
 * Resolves campaign conditions into matching synced client or employee entities. The input can be
 * a bare list of condition DTOs or a whole CampaingDTO.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Domain.EntitiesSync;

namespace CRMPelmerel.Application.Contracts.Services;

public interface ICampaingConditionsService
{
    Task<List<Cliente>> GetClients(IEnumerable<CreateCampaingConditionDTO> conditions);
    Task<List<Empleado>> GetEmployees(IEnumerable<CreateCampaingConditionDTO> conditions);
    Task<List<Cliente>> GetClientsForCampaing(CampaingDTO campaing);
    Task<List<Empleado>> GetEmployeesFromCampaing(CampaingDTO campaing);
}
