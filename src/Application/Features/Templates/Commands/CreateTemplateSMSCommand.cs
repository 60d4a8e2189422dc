/*
 * Maps the SMS template DTO to a TemplateSMS entity, saves it and returns it as a TemplateSMSDTO.
 */
using CRMPelmerel.Application.DTOs.Templates;
using CRMPelmerel.Domain.Entities;

namespace CRMPelmerel.Application.Features.Templates.Commands;

public class CreateTemplateSMSCommand : IRequest<TemplateSMSDTO>
{
    public TemplateCreationSMSControllerDTO templateCreationSMSControllerDTO { get; set; }
}

public class CreateTemplateSMSCommandHandler : IRequestHandler<CreateTemplateSMSCommand, TemplateSMSDTO>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public CreateTemplateSMSCommandHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<TemplateSMSDTO> Handle(CreateTemplateSMSCommand request, CancellationToken cancellationToken)
    {
        var template = _mapper.Map<TemplateSMS>(request.templateCreationSMSControllerDTO);
        _context.TemplatesSMS.Add(template);
        await _context.SaveChangesAsync();
        // The entity is mapped after SaveChangesAsync, so the returned DTO carries the
        // database-generated integer Id instead of 0.
        return _mapper.Map<TemplateSMSDTO>(template);
    }
}
