namespace TORRELIO.Certificado.Sdk.Consulta.Dto
{
    /// <summary>
    /// HSM address and credentials answered by BuscarCredenciaisHsmAsync; the passwords come
    /// encrypted.
    /// </summary>
    public class CredenciasHsmDto
    {
        public string Endereco { get; set; }
        public string UsuarioPersistencia { get; set; }
        public string SenhaPersistencia { get; set; }
        public string UsuarioLeitura { get; set; }
        public string SenhaLeitura { get; set; }
    }
}
