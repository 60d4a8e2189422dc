/*
 * Replaces a Danan campaign's fields and conditions with those of the request, or throws
 * NotFoundException<int> for an unknown id.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;

namespace CRMPelmerel.Application.Features.DananCampaings.Commands;

public class UpdateDananCampaingCommand : IRequest
{
    public int Id { get; set; }
    public DananCampaingCreationDTO DananCampaingCreationDTO { get; set; }
}

public class UpdateDananCampaingCommandHandler : IRequestHandler<UpdateDananCampaingCommand>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public UpdateDananCampaingCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task Handle(UpdateDananCampaingCommand request, CancellationToken cancellationToken)
    {
        var dananCampaing = await _context.DananCampaings.Include(d => d.Conditions).FirstOrDefaultAsync(d => d.Id == request.Id)
            ?? throw new NotFoundException<int>(request.Id);
        // The existing conditions, loaded by Include, are marked deleted before mapping, so only
        // the request's conditions remain after the single SaveChangesAsync call.
        _context.RemoveRange(dananCampaing.Conditions);
        _mapper.Map(request.DananCampaingCreationDTO, dananCampaing);
        await _context.SaveChangesAsync();
    }
}
