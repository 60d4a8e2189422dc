/*
 * Returns every file-based Template row mapped to TemplateDTO. The whole table is loaded with no
 * filter or ordering, so an empty table gives an empty list.
 */
using CRMPelmerel.Application.DTOs.Templates;

namespace CRMPelmerel.Application.Features.Templates.Queries;

public class GetAllTemplatesQuery : IRequest<List<TemplateDTO>>
{
}

public class GetAllTemplatesQueryHandler : IRequestHandler<GetAllTemplatesQuery, List<TemplateDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetAllTemplatesQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<TemplateDTO>> Handle(GetAllTemplatesQuery request, CancellationToken cancellationToken)
    {
        return _mapper.Map<List<TemplateDTO>>(await _context.Templates.ToListAsync());
    }
}
