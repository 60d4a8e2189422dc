/*
 * Exports the employees that match a set of campaign conditions. The conditions service resolves
 * the matching employees first. The file exporter then renders them in the requested format and
 * returns an ExportResponse that holds the bytes, the content type and the extension.
 */
using CRMPelmerel.Application.Contracts.Exporter;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Responses;

namespace CRMPelmerel.Application.Features.Exporter.Queries;

public class ExportEmployeeQuery : IRequest<ExportResponse>
{
    public string Format { get; set; }
    public List<CreateCampaingConditionDTO> CreateCampaingConditionDTO { get; set; }
}

public class ExportEmployeeQueryHandler : IRequestHandler<ExportEmployeeQuery, ExportResponse>
{
    private readonly ICampaingConditionsService _campaingConditionsService;
    private readonly IFileExporter _fileExporter;

    public ExportEmployeeQueryHandler(ICampaingConditionsService campaingConditionsService, IFileExporter fileExporter)
    {
        _campaingConditionsService = campaingConditionsService;
        _fileExporter = fileExporter;
    }

    public async Task<ExportResponse> Handle(ExportEmployeeQuery request, CancellationToken cancellationToken)
    {
        // The condition list is passed on exactly as received, so GetEmployees decides how an
        // empty list is treated.
        var employees = await _campaingConditionsService.GetEmployees(request.CreateCampaingConditionDTO);
        return _fileExporter.Export(employees, request.Format);
    }
}
