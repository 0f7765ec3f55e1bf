namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// Explicit values fix each status's integer; renumbering changes stored or passed values.
    /// </summary>
    public enum StatusMessages
    {
        Aguardando = 0,
        Sucesso = 1,
        Erro = 2,
        Informativo = 3
    }
}
