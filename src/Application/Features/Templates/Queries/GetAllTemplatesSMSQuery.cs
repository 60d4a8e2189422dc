/*
 * Returns every SMS template mapped to TemplateSMSDTO. The whole TemplatesSMS table is loaded with
 * no filter or ordering, so an empty table gives an empty list.
 */
using CRMPelmerel.Application.DTOs.Templates;

namespace CRMPelmerel.Application.Features.Templates.Queries;

public class GetAllTemplatesSMSQuery : IRequest<List<TemplateSMSDTO>>
{
}

public class GetAllTemplatesSMSQueryHandler : IRequestHandler<GetAllTemplatesSMSQuery, List<TemplateSMSDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetAllTemplatesSMSQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<TemplateSMSDTO>> Handle(GetAllTemplatesSMSQuery request, CancellationToken cancellationToken)
    {
        return _mapper.Map<List<TemplateSMSDTO>>(await _context.TemplatesSMS.ToListAsync());
    }
}
