/*
 * Lists the condition definitions whose Destination equals the one in the request, mapped to
 * ConditionDTOs.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;

namespace CRMPelmerel.Application.Features.Conditions.Queries;

public class GetConditionsQuery : IRequest<List<ConditionDTO>>
{
    public string Destination { get; set; }
}

public class GetConditionsQueryHandler : IRequestHandler<GetConditionsQuery, List<ConditionDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetConditionsQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<ConditionDTO>> Handle(GetConditionsQuery request, CancellationToken cancellationToken)
    {
        // The database does an exact equality comparison, and no match returns an empty list
        // rather than an error.
        var conditions = await _context.Conditions.Where(c => c.Destination == request.Destination).ToListAsync();
        return _mapper.Map<List<ConditionDTO>>(conditions);
    }
}
