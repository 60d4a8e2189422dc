/*
 * Counts how many employees a set of conditions would select, without saving anything. The
 * conditions service resolves the employees, and the handler only counts them.
 */
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.Features.CampaingConditions.Queries;

public class ProjectCampaingConditionEmployeeQuery : IRequest<CampaingConditionsProjectionDTO>
{
    public List<CreateCampaingConditionDTO> CreateCampaingConditionDTOs { get; set; }
    public bool isCampaing { get; set; }
}

public class ProjectCampaingConditionEmployeeQueryHandler : IRequestHandler<ProjectCampaingConditionEmployeeQuery, CampaingConditionsProjectionDTO>
{
    private readonly ICampaingConditionsService _campaingConditionsService;

    public ProjectCampaingConditionEmployeeQueryHandler(ICampaingConditionsService campaingConditionsService)
    {
        _campaingConditionsService = campaingConditionsService;
    }

    public async Task<CampaingConditionsProjectionDTO> Handle(ProjectCampaingConditionEmployeeQuery request, CancellationToken cancellationToken)
    {
        var employees = await _campaingConditionsService.GetEmployees(request.CreateCampaingConditionDTOs);
        // With isCampaing false every match counts; with it true only employees with a non-empty
        // Email count. For example, 5 matches of which 2 lack an email give 5 or 3.
        var count = employees.Count(e => !request.isCampaing || !string.IsNullOrEmpty(e.Email));
        return new CampaingConditionsProjectionDTO { Count = count };
    }
}
