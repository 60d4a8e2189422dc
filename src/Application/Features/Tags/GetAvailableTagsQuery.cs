/*
 * Returns all tags in the CRM context as TagDTO, with no filter or ordering. An empty Tags table
 * gives an empty list.
 */
using CRMPelmerel.Application.DTOs.Tags;

namespace CRMPelmerel.Application.Features.Tags;

public class GetAvailableTagsQuery : IRequest<List<TagDTO>>
{
}

public class GetAvailableTagsQueryHandler : IRequestHandler<GetAvailableTagsQuery, List<TagDTO>>
{
    private readonly CrmDbContext _context;
    private readonly IMapper _mapper;

    public GetAvailableTagsQueryHandler(CrmDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<List<TagDTO>> Handle(GetAvailableTagsQuery request, CancellationToken cancellationToken)
    {
        return _mapper.Map<List<TagDTO>>(await _context.Tags.ToListAsync());
    }
}
