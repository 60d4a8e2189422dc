/*
 * Counts how many clients a set of conditions would reach by phone. Nothing is stored, and the
 * conditions service resolves the clients.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Application.Features.DananCampaings.Commands;

public class ProjectDananCampaingCommand : IRequest<CampaingConditionsProjectionDTO>
{
    public DananCampaingProjectionRequestDTO RequestDTO { get; set; }
}

public class ProjectDananCampaingCommandHandler : IRequestHandler<ProjectDananCampaingCommand, CampaingConditionsProjectionDTO>
{
    private readonly ICampaingConditionsService _campaingConditionsService;

    public ProjectDananCampaingCommandHandler(ICampaingConditionsService campaingConditionsService)
    {
        _campaingConditionsService = campaingConditionsService;
    }

    public async Task<CampaingConditionsProjectionDTO> Handle(ProjectDananCampaingCommand request, CancellationToken cancellationToken)
    {
        var clients = await _campaingConditionsService.GetClients(request.RequestDTO.Conditions);
        // Only clients with a non-empty Celular count, so 10 matches with 3 missing phones give 7.
        // Unlike ProjectCampaingConditionQuery, there is no flag here to count every client.
        return new CampaingConditionsProjectionDTO { Count = clients.Count(c => !string.IsNullOrEmpty(c.Celular)) };
    }
}
