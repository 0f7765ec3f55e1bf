namespace TORRELIO.Space.Base.CTe.Conversao.Requisicao
{
    /// <summary>
    /// Request to turn a simplified CTe proc (cteSimpProc) into a CTe 4.00 proc: the document as
    /// plain (already decompressed) XML, and an identifier (e.g. the file name) for the logs.
    /// </summary>
    public class RequisicaoTransformacao
    {
        public string IdentificadorConversao { get; set; }

        public string DocumentoOriginalDescompactado { get; set; }
    }
}
