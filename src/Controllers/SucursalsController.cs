/*
 * Exposes branch offices at GET api/Sucursals by forwarding the optional filterByName query-string
 * value through MediatR as GetSucursalsQuery.Filter. It returns the handler's list as a 200
 * response.
 */
using CRMPelmerel.Application.DTOs.Sucursals;
using CRMPelmerel.Application.Features.Sucursals.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers;

[ApiController]
[Route("api/[controller]")]
public class SucursalsController : ControllerBase
{
    private readonly IMediator _mediator;

    public SucursalsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    public async Task<ActionResult<List<SucursalDTO>>> GetSucursales([FromQuery] string? filterByName)
    {
        // When the query string omits filterByName, Filter is null.
        var sucursales = await _mediator.Send(new GetSucursalsQuery { Filter = filterByName });

        return sucursales;
    }
}
