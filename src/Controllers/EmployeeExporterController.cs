/*
 * Exports employees in the format named in the route. The body's campaign conditions and that
 * format go to ExportEmployeeQuery through MediatR, and the returned bytes are sent as a file
 * download.
 */
using CRMPelmerel.Application.DTOs.CampaingConditions;
using CRMPelmerel.Application.Features.Exporter.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class EmployeeExporterController : ControllerBase
    {
        private readonly IMediator _mediator;    

        public EmployeeExporterController
        (
            IMediator mediator
        )
        {
            _mediator = mediator;
        }


        [HttpPost("export-employees/{format}")]
        public async Task<ActionResult> ExportEmployees(
            [FromRoute] string format,
            [FromBody] List<CreateCampaingConditionDTO> createCampaingConditionDTOs
        )
        {
            var response = await _mediator.Send(
                new ExportEmployeeQuery
                {
                    Format = format,
                    CreateCampaingConditionDTO = createCampaingConditionDTOs
                }
            );
            // Content type and extension come from the handler's response, and only the extension
            // changes the name, so an Extension of "xlsx" gives eported-clients.xlsx. Exceptions
            // propagate uncaught.
            return File(response.Content, response.Type, $"eported-clients.{response.Extension}");
        }
    }
}
