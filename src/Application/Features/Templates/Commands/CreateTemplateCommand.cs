/*
 * Stores an uploaded template file on disk and records it as a Template row. The folder comes from
 * the TemplatesFolder setting, and the file is named after the template's Id. The full path is
 * kept in Url before the entity is saved and mapped to TemplateDTO.
 */
using CRMPelmerel.Application.DTOs.Templates;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.Templates.Commands;

public class CreateTemplateCommand : IRequest<TemplateDTO>
{
    public TemplateCreationControllerDTO templateCreationControllerDTO { get; set; }
}

public class CreateTemplateCommandHandler : IRequestHandler<CreateTemplateCommand, TemplateDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;
    private readonly IConfiguration _configuration;

    public CreateTemplateCommandHandler(CrmDbContext context, IMapper mapper, IConfiguration configuration)
    {
        _context = context;
        _mapper = mapper;
        _configuration = configuration;
    }

    public async Task<TemplateDTO> Handle(CreateTemplateCommand request, CancellationToken cancellationToken)
    {
        var file = request.templateCreationControllerDTO.File;
        var template = new Template { Name = request.templateCreationControllerDTO.Name };
        // CreateDirectory also returns the folder when it already exists, so later uploads work
        // the same as the first one.
        var folder = Directory.CreateDirectory(_configuration["TemplatesFolder"]!).FullName;
        // The Guid initializer sets Id at construction, so the name is known before saving. For
        // example, an upload "a.docx" becomes "<guid>.docx".
        template.Url = Path.Combine(folder, template.Id + Path.GetExtension(file.FileName));
        using (var stream = File.Create(template.Url))
        {
            await file.CopyToAsync(stream);
        }

        _context.Templates.Add(template);
        await _context.SaveChangesAsync();
        return _mapper.Map<TemplateDTO>(template);
    }
}
