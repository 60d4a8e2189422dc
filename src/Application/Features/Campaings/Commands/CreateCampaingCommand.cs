/*
 * Creates a campaign from its scalar fields only. The DTO is mapped to a Campaing entity, added
 * and saved, and the saved entity is mapped back so the caller receives its Id.
 */
using CRMPelmerel.Application.DTOs.Campaings;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class CreateCampaingCommand : IRequest<CampaingDTO>
{
    public CampaingCreationDTO CampaingCreationDTO { get; set; }
}

public class CreateCampaingCommandHandler : IRequestHandler<CreateCampaingCommand, CampaingDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateCampaingCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<CampaingDTO> Handle(CreateCampaingCommand request, CancellationToken cancellationToken)
    {
        var campaing = _mapper.Map<Campaing>(request.CampaingCreationDTO);
        _context.Campaings.Add(campaing);
        await _context.SaveChangesAsync();
        // Mapping after the save means values set during the save appear in the result.
        return _mapper.Map<CampaingDTO>(campaing);
    }
}
