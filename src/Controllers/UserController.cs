/*
 * Exposes user account endpoints over HTTP: registration, profile lookup and update, filtered
 * listing and password change, each passing storage work to the user repository. Registration is
 * open, while every other action requires a Bearer token. The profile and password actions take
 * the user id from the current request rather than from the route. A successful registration hands
 * a welcome mail request to the mail channel sender before answering 200. Failures reported by the
 * repository become 400 responses carrying error descriptions.
 */
using CRMPelmerel.Application.Contracts.Persistence;
using CRMPelmerel.Application.DTOs;
using CRMPelmerel.Infraestructure.ExtensionMethods;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Channels;
using ValijasApi.Application.Adapters.Email;
using ValijasApi.Application.Adapters.UserAdapters;

namespace CRMPelmerel.Controllers
{
    /// <summary>
    /// The "development" CORS policy applies to every action, and routes are prefixed with api/User
    /// from the controller name.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    [EnableCors("development")]
    public class UserController : ControllerBase
    {
        private IUserRepository _userRepository;
        private ILogger<UserController> _logger;
        private IPasswordService _passwordService;
        private readonly IMailChannelSender mailChannelSender;
        private IAuthorizationService _authorizationService;
        /// <summary>
        /// All dependencies arrive by constructor injection and are stored without null checks.
        /// </summary>
        public UserController(IUserRepository userRepository, ILogger<UserController> logger, IPasswordService passwordService, IMailChannelSender mailChannelSender, IAuthorizationService authorizationService)
        {
            _userRepository = userRepository;
            _logger = logger;
            _passwordService=passwordService;
            this.mailChannelSender = mailChannelSender;
            _authorizationService = authorizationService;
        }
        [HttpGet("{id}")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public async Task<ActionResult<UserProfileDTO>> GetUser(string id)
        {
            // The repository's UserProfileDTO converts implicitly to an ActionResult, so it is
            // sent as the 200 body.
            return await _userRepository.GetUser(id);
        }
        [HttpPost("register")]
        public async Task<ActionResult> CreateUser([FromBody] UserDTO userDTO)
        {

            // Only the password is validated here; a null or empty one stops registration before
            // the repository is called, and other fields are left to the repository.
            if(string.IsNullOrEmpty(userDTO.Password))
            {
                return BadRequest("Debe ingresar una contraseña");
            }
            var response = await _userRepository.CreateUser(userDTO);
            // The welcome mail is sent only when creation succeeded, and the send is awaited
            // before 200 is returned.
            if(response.Result.Succeeded)
            {
                var mailrequest = new MailRequest { Destination = userDTO.Email, Title = "Bienvenido a CRM", Body = "Bienvenido a CRM" };
                await mailChannelSender.Send(mailrequest);
                return Ok();
            }

            // Each error's Description is collected into a list of strings that becomes the 400
            // body.
            return BadRequest(response.Result.Errors.Select(e => e.Description).ToList());
        }
        [HttpPut("{Id}")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public async Task<ActionResult> UpdateUserProfile([FromRoute] string Id, [FromBody] UserDTO userDTO)
        {
            // Answers 200 once the update call finishes; its outcome is not inspected, and
            // exceptions propagate to the caller.
            await _userRepository.UpdateUser(Id, userDTO);
            return Ok();
        }
        [HttpGet("UsersList")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public async Task<ActionResult<List<UserProfileDTO>>> GetUsers([FromQuery] UserFilter userFilter)
        {
            try
            {
                return await _userRepository.GetUsers(userFilter);
            }
            catch(Exception ex)
            {
                // Logs the filter and exception as structured arguments, then rethrows so the
                // failure still reaches the pipeline rather than yielding an empty list.
                _logger.LogError("Error has been ocurred getting users with filter {filter} {ex}", userFilter, ex);
                throw;
            }
        }
        /// <summary>
        /// Change password request
        /// </summary>
        [Authorize(AuthenticationSchemes = "Bearer")]
        [HttpPost("changePassword")]
        public async Task<ActionResult> ChangePassword(ChangesPasswordDTO changePasswordDTO)
        {
            try
            {
                // The user id comes from the request context, not the body; a null or empty id
                // gives 401 before the repository is called.
                var userId=HttpContext.GetUserId();
                if(string.IsNullOrEmpty(userId))
                {
                    return Unauthorized(); 
                }
                var result = await _userRepository.ChangeUserPassword(userId, changePasswordDTO);
                if(result.Succeeded)
                {
                    return Ok();
                }
                else
                {
                    return BadRequest(result.Errors.Select(e=>e.Description));
                }
            }
            catch (Exception ex)
            {
                // Unlike GetUsers, exceptions here are logged and turned into a bare 400 with no
                // body.
                _logger.LogError(ex, ex.Message);
                return BadRequest();
            }
        }
        [Authorize(AuthenticationSchemes = "Bearer")]
        [HttpGet("userprofile")]
        public async Task<ActionResult<UserProfileDTO>> GetProfile()
        {
            // Adds CORS headers by hand for one fixed origin with credentials allowed, on top of
            // the controller's policy; they are appended even when 401 follows.
            Response.Headers.Append("Access-Control-Allow-Origin", "http://10.1.1.35:8083");
            Response.Headers.Append("Access-Control-Allow-Credentials", "true");
            var userId = HttpContext.GetUserId();
            if (string.IsNullOrEmpty(userId))
            {
                return Unauthorized();
            }
            return await _userRepository.GetUser(userId);
        }
    }
}
