/*
 * Returns every execution-metadata row stored for one campaign, mapped to DTOs, so a caller can
 * list its executions and their counts.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Features.CampaingMetadata.Queries;

public class GetMetadataForCampaingQuery : IRequest<List<CampaingExecutionMetadataDTO>>
{
    public string CampaingId { get; set; }
}

public class GetMetadataForCampaingQueryHandler : IRequestHandler<GetMetadataForCampaingQuery, List<CampaingExecutionMetadataDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetMetadataForCampaingQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingExecutionMetadataDTO>> Handle(GetMetadataForCampaingQuery request, CancellationToken cancellationToken)
    {
        // A campaign with no executions, or an unknown id, gives an empty list. Without an
        // OrderBy, the order is unspecified.
        var metadata = await _context.CampaingExecutionMetadata.Where(m => m.CampaingId == request.CampaingId).ToListAsync();
        return _mapper.Map<List<CampaingExecutionMetadataDTO>>(metadata);
    }
}
