/*
 * Handles SMS templates at api/TemplatesSMS with explicit action segments (GetTemplateSMS,
 * DeleteTemplateSMS/{id}, CreateTemplateSMS) and integer ids. Each action sends one MediatR query
 * or command. Delete maps the handler's not-found exception to 404.
 */
using CRMPelmerel.Application.DTOs.Templates;
using CRMPelmerel.Application.Features.Templates.Commands;
using CRMPelmerel.Application.Features.Templates.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers;

[Route("api/[controller]")]
public class TemplatesSMSController : ControllerBase
{
    private readonly IMediator _mediator;

    public TemplatesSMSController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet("GetTemplateSMS")]
    public async Task<ActionResult<List<TemplateSMSDTO>>> GetTemplatesSMS()
    {
        var templates = await _mediator.Send(new GetAllTemplatesSMSQuery());

        return templates;
    }

    /// <summary>
    /// The id must parse as int or routing fails.
    /// </summary>
    [HttpDelete("DeleteTemplateSMS/{id}")]
    public async Task<ActionResult> DeleteTemplateSMS(int id)
    {
        try
        {
            await _mediator.Send(new DeleteTemplateSMSCommand { Id = id });
            return Ok();
        }
        catch (NotFoundException<int>)
        {
            return NotFound();
        }

    }

    [HttpPost("CreateTemplateSMS")]
    public async Task<ActionResult<TemplateSMSDTO>> CreateTemplateSMS([FromBody] TemplateCreationSMSControllerDTO templateCreationSMSDTO)
    {
        // The command carries the DTO as received, and the handler's TemplateSMSDTO is returned as
        // 200.
        var template = await _mediator.Send(new CreateTemplateSMSCommand { templateCreationSMSControllerDTO = templateCreationSMSDTO });

        return template;
    }



}
