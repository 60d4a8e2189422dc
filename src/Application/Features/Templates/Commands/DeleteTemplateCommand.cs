/*
 * Removes a Template row by its string key. When no row matches, NotFoundException<string> is
 * thrown.
 */
namespace CRMPelmerel.Application.Features.Templates.Commands;

public class DeleteTemplateCommand : IRequest
{
    public string Id { get; set; }
}

public class DeleteTemplateCommandHandler : IRequestHandler<DeleteTemplateCommand>
{
    private readonly CrmDbContext _context;

    public DeleteTemplateCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteTemplateCommand request, CancellationToken cancellationToken)
    {
        // FindAsync looks up the primary key, so Id must be the exact Guid string assigned when
        // the template was created.
        var template = await _context.Templates.FindAsync(request.Id)
            ?? throw new NotFoundException<string>(request.Id);
        _context.Templates.Remove(template);
        await _context.SaveChangesAsync();
    }
}
