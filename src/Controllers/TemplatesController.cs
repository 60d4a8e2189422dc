/*
 * Manages templates at api/Templates. Clients can list templates, delete one by string id, or
 * create one. Each action sends a single MediatR query or command and returns what the handler
 * gives back. Only the delete action maps a handler outcome to a status code itself.
 */
using CRMPelmerel.Application.DTOs.Templates;
using CRMPelmerel.Application.Features.Templates.Commands;
using CRMPelmerel.Application.Features.Templates.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers;

[Route("api/[controller]")]
public class TemplatesController : ControllerBase
{
    private readonly IMediator _mediator;

    public TemplatesController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    public async Task<ActionResult<List<TemplateDTO>>> GetTemplates()
    {
        var templates = await _mediator.Send(new GetAllTemplatesQuery());

        return templates;
    }

    [HttpDelete("{id}")]
    public async Task<ActionResult> DeleteTemplate(string id)
    {
        try
        {
            await _mediator.Send(new DeleteTemplateCommand { Id = id });
            // A successful delete returns an empty 200 body.
            return Ok();
        }
        catch (NotFoundException<string>)
        {
            return NotFound();
        }

    }

    [HttpPost]
    public async Task<ActionResult<TemplateDTO>> CreateTemplate(TemplateCreationControllerDTO templateCreationDTO)
    {
        // The incoming DTO is placed unchanged into the command, and the created TemplateDTO is
        // returned as 200.
        var template = await _mediator.Send(new CreateTemplateCommand { templateCreationControllerDTO = templateCreationDTO });

        return template;
    }



}
