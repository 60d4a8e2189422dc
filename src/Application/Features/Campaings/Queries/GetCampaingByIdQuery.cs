/*
 * Loads one campaign with its schedules and conditions and maps it to a CampaingDTO, throwing
 * NotFoundException when no campaign has the id.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Features.Campaings.Queries;

public class GetCampaingByIdQuery : IRequest<CampaingDTO>
{
    public string Id { get; set; }
}

public class GetCampaingByIdQueryHandler : IRequestHandler<GetCampaingByIdQuery, CampaingDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetCampaingByIdQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<CampaingDTO> Handle(GetCampaingByIdQuery request, CancellationToken cancellationToken)
    {
        // Both Includes load the child rows in the same query, so the DTO's schedule and condition
        // lists come from the database.
        var campaing = await _context.Campaings
            .Include(c => c.CampaingSchedules)
            .Include(c => c.CampaingConditions)
            .FirstOrDefaultAsync(c => c.Id == request.Id)
            ?? throw new NotFoundException<string>(request.Id);
        return _mapper.Map<CampaingDTO>(campaing);
    }
}
