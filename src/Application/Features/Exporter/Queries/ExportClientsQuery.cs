/*
 * Exports the clients that match a set of campaign conditions. The conditions service resolves the
 * matching clients first. The file exporter then renders them in the requested format and returns
 * an ExportResponse that holds the bytes, the content type and the extension.
 */
using CRMPelmerel.Application.Contracts.Exporter;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Responses;

namespace CRMPelmerel.Application.Features.Exporter.Queries;

public class ExportClientsQuery : IRequest<ExportResponse>
{
    public string Format { get; set; }
    public List<CreateCampaingConditionDTO> CreateCampaingConditionDTO { get; set; }
}

public class ExportClientsQueryHandler : IRequestHandler<ExportClientsQuery, ExportResponse>
{
    private readonly ICampaingConditionsService _campaingConditionsService;
    private readonly IFileExporter _fileExporter;

    public ExportClientsQueryHandler(ICampaingConditionsService campaingConditionsService, IFileExporter fileExporter)
    {
        _campaingConditionsService = campaingConditionsService;
        _fileExporter = fileExporter;
    }

    public async Task<ExportResponse> Handle(ExportClientsQuery request, CancellationToken cancellationToken)
    {
        // The condition list is passed on exactly as received, so GetClients decides how an empty
        // list is treated.
        var clients = await _campaingConditionsService.GetClients(request.CreateCampaingConditionDTO);
        return _fileExporter.Export(clients, request.Format);
    }
}
