/*
 * Returns every campaign with its schedules and conditions, mapped to DTOs. The request has no
 * input fields, and the query has no filter or paging.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Features.Campaings.Queries;

public class GetCampaingsQuery : IRequest<List<CampaingDTO>>
{
}

public class GetCampaingsQueryHandler : IRequestHandler<GetCampaingsQuery, List<CampaingDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetCampaingsQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<CampaingDTO>> Handle(GetCampaingsQuery request, CancellationToken cancellationToken)
    {
        // The two Includes bring the child rows in the same query. Without an OrderBy, the order
        // of the campaigns is unspecified.
        var campaings = await _context.Campaings
            .Include(c => c.CampaingSchedules)
            .Include(c => c.CampaingConditions)
            .ToListAsync();
        return _mapper.Map<List<CampaingDTO>>(campaings);
    }
}
