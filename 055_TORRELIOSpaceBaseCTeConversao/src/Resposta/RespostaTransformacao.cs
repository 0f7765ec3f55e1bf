namespace TORRELIO.Space.Base.CTe.Conversao.Resposta
{
    /// <summary>
    /// Result of a successful conversion: the cteProc 4.00 as text.
    /// </summary>
    public class RespostaTransformacao
    {
        public string DocumentoTransformado { get; set; }
    }
}
