/*
 * Replaces a campaign's fields, schedules and conditions with those in the request, or throws
 * NotFoundException for an unknown id.
 */
using CRMPelmerel.Application.DTOs.Campaings;

namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class UpdateCampaingCommand : IRequest
{
    public string Id { get; set; }
    public CreateCampaingWithAllPropertiesDTO CreateCampaingWithAllPropertiesDTO { get; set; }
}

public class UpdateCampaingCommandHandler : IRequestHandler<UpdateCampaingCommand>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public UpdateCampaingCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task Handle(UpdateCampaingCommand request, CancellationToken cancellationToken)
    {
        var campaing = await _context.Campaings
            .Include(c => c.CampaingSchedules)
            .Include(c => c.CampaingConditions)
            .FirstOrDefaultAsync(c => c.Id == request.Id)
            ?? throw new NotFoundException<string>(request.Id);
        // The current schedules and conditions, loaded by Include, are marked deleted before
        // mapping, so the saved campaign keeps only what the DTO carries. All the changes commit
        // in one SaveChangesAsync call.
        _context.RemoveRange(campaing.CampaingSchedules);
        _context.RemoveRange(campaing.CampaingConditions);
        _mapper.Map(request.CreateCampaingWithAllPropertiesDTO, campaing);
        await _context.SaveChangesAsync();
    }
}
