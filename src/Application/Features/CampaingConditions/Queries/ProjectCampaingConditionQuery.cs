/*
 * Counts how many clients a set of conditions would select, optionally only those reachable by
 * mail or by phone. The conditions service resolves the clients.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.Features.CampaingConditions.Queries;

public class ProjectCampaingConditionQuery : IRequest<CampaingConditionsProjectionDTO>
{
    public List<CreateCampaingConditionDTO> CreateCampaingConditionDTOs { get; set; }
    public bool isCampaing { get; set; }
    public bool IsPhoneCampaing { get; set; }
}

public class ProjectCampaingConditionQueryHandler : IRequestHandler<ProjectCampaingConditionQuery, CampaingConditionsProjectionDTO>
{
    private readonly ICampaingConditionsService _campaingConditionsService;

    public ProjectCampaingConditionQueryHandler(ICampaingConditionsService campaingConditionsService)
    {
        _campaingConditionsService = campaingConditionsService;
    }

    public async Task<CampaingConditionsProjectionDTO> Handle(ProjectCampaingConditionQuery request, CancellationToken cancellationToken)
    {
        var clients = await _campaingConditionsService.GetClients(request.CreateCampaingConditionDTOs);
        // With isCampaing false every client counts. With it true, IsPhoneCampaing makes Celular
        // the field that must be non-empty, otherwise Mail is checked. For example, 4 clients with
        // one lacking Mail give 4 or 3.
        var count = clients.Count(c => !request.isCampaing || !string.IsNullOrEmpty(request.IsPhoneCampaing ? c.Celular : c.Mail));
        return new CampaingConditionsProjectionDTO { Count = count };
    }
}
