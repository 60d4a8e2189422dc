/*
 * Returns brand rows with a non-empty CodMarca and Descripcion at GET api/MarcasArticulos. It
 * follows the same 404-when-empty and 500-with-message pattern as the other article controllers.
 */
using CRMPelmerel.Infraestructure.Persistence;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Controllers;

[Route("api/[controller]")]
[ApiController]
public class MarcasArticulosController : ControllerBase
{
    private AplicationDbContent _context;

    public MarcasArticulosController(AplicationDbContent context)
    {
        _context = context;
    }

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        try
        {
            // Excludes rows where either column equals the empty string and deduplicates over all
            // mapped columns, without tracking.
            var query = _context.Marcas_Articulos
                .Where(a => a.CodMarca != "" && a.Descripcion != "")
                .Distinct()
                .AsNoTracking();

            // The existence check and the list load are separate queries against the same filter.
            if (!await query.AnyAsync())
            {
                return NotFound("No se encontraron artículos con descripción y modelo válidos.");
            }

            var lista = await query.ToListAsync();
            return Ok(lista);
        }
        catch (SqlException sqlEx)
        {
            return StatusCode(500, $"Error de base de datos: {sqlEx.Message}");
        }
        catch (Exception ex)
        {
            return StatusCode(500, $"Error interno del servidor: {ex.Message}");
        }
    }

}
