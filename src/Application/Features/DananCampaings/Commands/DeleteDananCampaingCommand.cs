/*
 * Deletes a Danan campaign by int id and throws NotFoundException<int> carrying that id when none
 * exists.
 */
namespace CRMPelmerel.Application.Features.DananCampaings.Commands;

public class DeleteDananCampaingCommand : IRequest
{
    public int Id { get; set; }
}

public class DeleteDananCampaingCommandHandler : IRequestHandler<DeleteDananCampaingCommand>
{
    private readonly CrmDbContext _context;

    public DeleteDananCampaingCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteDananCampaingCommand request, CancellationToken cancellationToken)
    {
        // FindAsync returns an already tracked instance without querying, otherwise it asks the
        // database.
        var dananCampaing = await _context.DananCampaings.FindAsync(request.Id)
            ?? throw new NotFoundException<int>(request.Id);
        _context.DananCampaings.Remove(dananCampaing);
        await _context.SaveChangesAsync();
    }
}
