/*
 * Removes a TemplateSMS row by its integer key.
 */
namespace CRMPelmerel.Application.Features.Templates.Commands;

public class DeleteTemplateSMSCommand : IRequest
{
    public int Id { get; set; }
}

public class DeleteTemplateSMSCommandHandler : IRequestHandler<DeleteTemplateSMSCommand>
{
    private readonly CrmDbContext _context;

    public DeleteTemplateSMSCommandHandler(CrmDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteTemplateSMSCommand request, CancellationToken cancellationToken)
    {
        // When no row has that id, NotFoundException<int> is thrown before Remove, so nothing is
        // saved.
        var template = await _context.TemplatesSMS.FindAsync(request.Id)
            ?? throw new NotFoundException<int>(request.Id);
        _context.TemplatesSMS.Remove(template);
        await _context.SaveChangesAsync();
    }
}
