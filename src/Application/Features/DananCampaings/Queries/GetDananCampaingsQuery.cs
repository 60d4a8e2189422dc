/*
 * Returns every Danan campaign with its conditions, mapped to DTOs, with no filter, paging or
 * ordering.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Application.Features.DananCampaings.Queries;

public class GetDananCampaingsQuery : IRequest<List<DananCampaingDTO>>
{
}

public class GetDananCampaingsQueryHandler : IRequestHandler<GetDananCampaingsQuery, List<DananCampaingDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetDananCampaingsQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<DananCampaingDTO>> Handle(GetDananCampaingsQuery request, CancellationToken cancellationToken)
    {
        // Include loads every condition of every Danan campaign in one query, so the result grows
        // with both tables.
        var dananCampaings = await _context.DananCampaings.Include(d => d.Conditions).ToListAsync();
        return _mapper.Map<List<DananCampaingDTO>>(dananCampaings);
    }
}
