/*
 * Provides create, list, get, update, delete and test endpoints for DananCampaing records. Each is
 * a thin wrapper that sends one MediatR command or query and returns its result. None catches
 * exceptions, so handler failures reach the ASP.NET Core pipeline unchanged.
 */
using CRMPelmerel.Application.DTOs.DananCampaings;
using CRMPelmerel.Application.Features.DananCampaings.Commands;
using CRMPelmerel.Application.Features.DananCampaings.Queries;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class DananCampaingController : ControllerBase
    {
        private readonly IMediator _mediator;

        public DananCampaingController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost]
        public async Task<ActionResult<DananCampaingDTO>> CreateDananCampaing(DananCampaingCreationDTO dananCampaingCreationDTO)
        {
            var response = await _mediator.Send(new CreateDananCampaingCommand { DananCampaingCreationDTO = dananCampaingCreationDTO });
            return response;
        }

        [HttpGet]
        public async Task<ActionResult<List<DananCampaingDTO>>> GetDananCampaings()
        {
            var response = await _mediator.Send(new GetDananCampaingsQuery());
            return response;
        }

        /// <summary>
        /// Because ids are int, a non-numeric route segment fails model binding and [ApiController]
        /// returns 400 before the handler is called. The same holds for delete and update.
        /// </summary>
        [HttpGet("{id}")]
        public async Task<ActionResult<DananCampaingDTO>> GetDananCampaingsById(int id)
        {
            var response = await _mediator.Send(new GetDananCampaingByIdQuery { Id = id });
            return response;
        }

        [HttpDelete("{id}")]
        public async Task<ActionResult> DeleteCampaingById(int id)
        {
            await _mediator.Send(new DeleteDananCampaingCommand { Id = id });
            return Ok();
        }

        /// <summary>
        /// The update reuses the creation DTO for its body and pairs it with the route id. Delete
        /// and update both answer 200 with no body.
        /// </summary>
        [HttpPut("{id}")]
        public async Task<ActionResult> UpdateCampaing(int id, DananCampaingCreationDTO dananCampaingUpdateDTO)
        {
            await _mediator.Send(new UpdateDananCampaingCommand { Id = id, DananCampaingCreationDTO = dananCampaingUpdateDTO });
            return Ok();
        }

        /// <summary>
        /// conversationId comes from the route and the test DTO from the body. Both travel in one
        /// command, and the handler's response becomes the result.
        /// </summary>
        [HttpPost("test/{conversationId}")]
        public async Task<ActionResult<DananExecutionResponseDTO>>TestDananCampaing(DananCampaingTestDTO dananCampaingTestDTO,[FromRoute] int conversationId)
        {
            var response = await _mediator.Send(new TestDananCampaingCommand
            {
                DananCampaingTestDTO = dananCampaingTestDTO,
                DananConversationId = conversationId
            });
            return response;
        }
    }
}
