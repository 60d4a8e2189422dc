/*
 * Deletes one data source header by its integer key.
 */
namespace CRMPelmerel.Application.Features.DataSources.Commands;

public class DeleteDataSourceCommand : IRequest
{
    public int Id { get; set; }
}

public class DeleteDataSourceCommandHandler : IRequestHandler<DeleteDataSourceCommand>
{
    private readonly CrmDbContext _context;

    public DeleteDataSourceCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteDataSourceCommand request, CancellationToken cancellationToken)
    {
        // When FindAsync returns null, the exception is thrown, so a missing id never reaches
        // Remove. FindAsync checks entities already tracked by this context before it queries the
        // database.
        var dataSource = await _context.CampaingDataSourceCABs.FindAsync(request.Id)
            ?? throw new NotFoundException<int>(request.Id);
        _context.CampaingDataSourceCABs.Remove(dataSource);
        await _context.SaveChangesAsync();
    }
}
