/*
 * Declares a routed API controller that receives a logger and a campaign schedule repository
 * through constructor injection and keeps both in readonly fields. It defines no actions.
 */
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using Microsoft.AspNetCore.Mvc;

namespace CRMPelmerel.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class CampaingScheduleController : ControllerBase
    {
        private readonly ILogger<CampaingScheduleController> _logger;
        private readonly ICampaingScheduleRepository _campaingScheduleRepository;

        public CampaingScheduleController(ILogger<CampaingScheduleController> logger, ICampaingScheduleRepository campaingScheduleRepository)
        {
            _logger = logger;
            _campaingScheduleRepository = campaingScheduleRepository;
        }
    }
}
