/*
 * Lists the available tags at GET api/Tags by sending a GetAvailableTagsQuery through MediatR and
 * returning its result directly.
 */
using CRMPelmerel.Application.DTOs.Tags;
using CRMPelmerel.Application.Features.Tags;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers;

[ApiController]
[Route("api/[controller]")]
public class TagsController : ControllerBase
{
    private readonly IMediator _mediator;

    public TagsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    public async Task<List<TagDTO>> GetAvailableTags()
    {
        var tags = await _mediator.Send(new GetAvailableTagsQuery());

        return tags;

    }

}
