using Microsoft.AspNetCore.Mvc;

namespace TORRELIO.Certificado.Api.Features.Public;

/// <summary>Open endpoints; is-alive tells the SDKs that the API answers.</summary>
[Route("api/[controller]")]
public class PublicController : ControllerBase
{
    [HttpGet("is-alive")]
    public IActionResult IsAlive() => Ok();
}
