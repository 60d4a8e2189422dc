/*
 * Loads one Danan campaign with its conditions and maps it to a DTO, throwing
 * NotFoundException<int> when no campaign has the id.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Application.Features.DananCampaings.Queries;

public class GetDananCampaingByIdQuery : IRequest<DananCampaingDTO>
{
    public int Id { get; set; }
}

public class GetDananCampaingByIdQueryHandler : IRequestHandler<GetDananCampaingByIdQuery, DananCampaingDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetDananCampaingByIdQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<DananCampaingDTO> Handle(GetDananCampaingByIdQuery request, CancellationToken cancellationToken)
    {
        // Include fetches the conditions in the same query, so the DTO's Conditions list reflects
        // the stored rows.
        var dananCampaing = await _context.DananCampaings.Include(d => d.Conditions).FirstOrDefaultAsync(d => d.Id == request.Id)
            ?? throw new NotFoundException<int>(request.Id);
        return _mapper.Map<DananCampaingDTO>(dananCampaing);
    }
}
