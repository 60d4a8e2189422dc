/*
 * Returns the conditions attached to one campaign, queried from the database by CampaingId and
 * mapped to DTOs.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.Features.CampaingConditions.Queries;

public class GetCampaingConditionsQuery : IRequest<List<CampaingConditionDTO>>
{
    public string CampaingId { get; set; }
}

public class GetCampaingConditionsQueryHandler : IRequestHandler<GetCampaingConditionsQuery, List<CampaingConditionDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetCampaingConditionsQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingConditionDTO>> Handle(GetCampaingConditionsQuery request, CancellationToken cancellationToken)
    {
        // No match yields an empty list, not a not-found error. Without an OrderBy, rows come back
        // in whatever order the database returns them.
        var conditions = await _context.CampaingConditions.Where(c => c.CampaingId == request.CampaingId).ToListAsync();
        return _mapper.Map<List<CampaingConditionDTO>>(conditions);
    }
}
