/*
 * Creates a campaign together with its schedules and conditions in one save and returns nothing.
 */
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class CreateCampaingFullCommand : IRequest
{
    public CreateCampaingWithAllPropertiesDTO CreateCampaingWithAllPropertiesDTO { get; set; }
}

public class CreateCampaingFullCommandHandler : IRequestHandler<CreateCampaingFullCommand>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateCampaingFullCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task Handle(CreateCampaingFullCommand request, CancellationToken cancellationToken)
    {
        // Add tracks the whole mapped graph, so any schedules and conditions the mapper attaches
        // are inserted with the campaign in the same SaveChangesAsync call.
        _context.Campaings.Add(_mapper.Map<Campaing>(request.CreateCampaingWithAllPropertiesDTO));
        await _context.SaveChangesAsync();
    }
}
