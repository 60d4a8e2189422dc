/*
 * Creates a Danan campaign from its creation DTO, conditions included, and returns it as a
 * DananCampaingDTO.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.DananCampaings.Commands;

public class CreateDananCampaingCommand : IRequest<DananCampaingDTO>
{
    public DananCampaingCreationDTO DananCampaingCreationDTO { get; set; }
}

public class CreateDananCampaingCommandHandler : IRequestHandler<CreateDananCampaingCommand, DananCampaingDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateDananCampaingCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<DananCampaingDTO> Handle(CreateDananCampaingCommand request, CancellationToken cancellationToken)
    {
        // Add tracks any condition entities the mapper attaches, so they are inserted in the same
        // save as the campaign.
        var dananCampaing = _mapper.Map<DananCampaing>(request.DananCampaingCreationDTO);
        _context.DananCampaings.Add(dananCampaing);
        await _context.SaveChangesAsync();
        // Mapping after the save lets values set during the save, such as Id, reach the result.
        return _mapper.Map<DananCampaingDTO>(dananCampaing);
    }
}
