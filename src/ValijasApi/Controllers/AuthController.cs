/*
 * Provides the login endpoint, passing the submitted credentials to the authentication service and
 * returning its response on success or its errors as a 400.
 */
using CRMPelmerel.Application.Adapters.Authentication;
using CRMPelmerel.Infraestructure;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Threading.Channels;
using ValijasApi.Application.DTOs.Authentication;

namespace ValijasApi.Controllers
{
    [ApiController]
    [Route("/api/[Controller]")]

    public class AuthController : ControllerBase
    {
        private readonly IAuthService _authService;  
        public AuthController(IAuthService authService)
        {
            _authService= authService;
        }
        [HttpPost("login")]
        public async Task<ActionResult<LoginResponseDTO>> Login(LoginDTO loginDTO)
        {
            var loginRespone =await _authService.Login(loginDTO);
            if(loginRespone.IsSuccess)
            {
                // LoginResponseDTO converts implicitly to an ActionResult, so the whole response
                // object becomes the 200 body.
                return loginRespone;
            }
            else
            {
                return BadRequest(loginRespone.Errors);
            }

            
        }
    }
}
