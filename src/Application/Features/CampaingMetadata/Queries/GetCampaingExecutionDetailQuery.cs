/*
 * Lists the per-recipient detail rows of one campaign execution, selected by campaign id and
 * execution id together, and maps them to DTOs.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Features.CampaingMetadata.Queries;

public class GetCampaingExecutionDetailQuery : IRequest<List<CampaingExecutionDetailDTO>>
{
    public string CampaingId { get; set; }
    public int ExecutionId { get; set; }
}

public class GetCampaingExecutionDetailQueryHandler : IRequestHandler<GetCampaingExecutionDetailQuery, List<CampaingExecutionDetailDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetCampaingExecutionDetailQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingExecutionDetailDTO>> Handle(GetCampaingExecutionDetailQuery request, CancellationToken cancellationToken)
    {
        // Filtering on both fields keeps only the rows of one execution of one campaign. An
        // unknown pair returns an empty list, not an error.
        var details = await _context.CampaingExecutionDetails
            .Where(d => d.CampaingId == request.CampaingId && d.ExecutionId == request.ExecutionId)
            .ToListAsync();
        return _mapper.Map<List<CampaingExecutionDetailDTO>>(details);
    }
}
