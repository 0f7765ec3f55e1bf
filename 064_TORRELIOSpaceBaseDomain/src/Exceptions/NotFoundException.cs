namespace TORRELIO.Space.Base.Domain.Exceptions
{
    /// <summary>What was looked for is not there; the message names it.</summary>
    public class NotFoundException : BusinessException
    {
        public NotFoundException(string recurso) : base(ErrorCodes.NotFound, $"{recurso} não encontrado(a).")
        {
        }
    }
}
