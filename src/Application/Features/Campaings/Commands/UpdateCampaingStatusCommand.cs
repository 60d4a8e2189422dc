/*
 * Toggles a campaign's Active flag, so true becomes false and false becomes true, and saves at
 * once. An unknown id throws NotFoundException.
 */
namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class UpdateCampaingStatusCommand : IRequest
{
    public string Id { get; set; }
}

public class UpdateCampaingStatusCommandHandler : IRequestHandler<UpdateCampaingStatusCommand>
{
    private readonly CrmDbContext _context;

    public UpdateCampaingStatusCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(UpdateCampaingStatusCommand request, CancellationToken cancellationToken)
    {
        var campaing = await _context.Campaings.FindAsync(request.Id)
            ?? throw new NotFoundException<string>(request.Id);
        // The request carries no target value, so running the command twice restores the original
        // state.
        campaing.Active = !campaing.Active;
        await _context.SaveChangesAsync();
    }
}
