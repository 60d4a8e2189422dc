/*
 * Serves client data through two separate paths. One action reads clients through
 * IClientsProviderService's GetAllClientsUnfiltered. The other sends the route's format and a body
 * of campaign conditions to a MediatR export query and returns the resulting bytes as a file
 * download. Each action uses only one of the two injected dependencies.
 */
using CRMPelmerel.Application.Contracts.Exporter;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Features.Exporter.Queries;
using CRMPelmerel.Domain.EntitiesSync;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class ClientsExporterController : ControllerBase
    {
        private readonly IMediator _mediator;
        private readonly IClientsProviderService _clientsProviderService;

        public ClientsExporterController(
            IMediator mediator,
            IClientsProviderService clientsProviderService
        )
        {
            _mediator = mediator;
            _clientsProviderService = clientsProviderService;
        }

        [HttpGet("get-all-clients")]
        public async Task<ActionResult<IEnumerable<Cliente>>> GetAllClientsUnfiltered()
        {
            try
            {
                var clientes = await _clientsProviderService.GetAllClientsUnfiltered();
                return Ok(clientes);
            }
            catch (Exception ex)
            {
                // Any failure becomes 500, with the exception message appended.
                return StatusCode(500, "Error al obtener los clientes: " + ex.Message);
            }
        }

        [HttpPost("export-clients/{format}")]
        public async Task<ActionResult> ExportClients(
            [FromRoute] string format,
            [FromBody] List<CreateCampaingConditionDTO> createCampaingConditionDTOs
        )
        {
            // There is no catch here, so handler exceptions propagate to the pipeline.
            var response = await _mediator.Send(
                new ExportClientsQuery
                {
                    Format = format,
                    CreateCampaingConditionDTO = createCampaingConditionDTOs
                }
            );
            // The handler's response supplies the bytes, the content type and the extension. For
            // example, an Extension of "csv" yields the download name exported-clients.csv.
            return File(response.Content, response.Type, $"exported-clients.{response.Extension}");
        }
    }
}
