/*
 * Deletes a campaign by its string key and throws NotFoundException when no campaign has that key.
 */
namespace CRMPelmerel.Application.Features.Campaings.Commands;

public class DeleteCampaingCommand : IRequest
{
    public string Id { get; set; }
}

public class DeleteCampaingCommandHandler : IRequestHandler<DeleteCampaingCommand>
{
    private readonly CrmDbContext _context;

    public DeleteCampaingCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteCampaingCommand request, CancellationToken cancellationToken)
    {
        // FindAsync returns an already tracked entity without a query, otherwise it asks the
        // database. The exception carries the requested id.
        var campaing = await _context.Campaings.FindAsync(request.Id)
            ?? throw new NotFoundException<string>(request.Id);
        _context.Campaings.Remove(campaing);
        await _context.SaveChangesAsync();
    }
}
