/*
 * Carries one register consult between the consult service and RegisterConsultManager. It holds
 * the job ID and branch kind used to find the job, the UF, and the consulted CNPJ as a string and
 * as base, order and check-digit parts. It also holds optional CPF and IE, branch CNPJ parts, and
 * the result and status written back.
 */
namespace JalvaTec.eForms.Services.Business.RegisterConsult
{
    public class RegisterConsultVO
    {
        public RegisterConsultStatus Status { get; set; }
        public long Id { get; set; }
        public long JobID { get; set; }
        public int KindFilial { get; set; }

        public int UF { get; set; }

        public string CnpjStr { get; set; }
        public long CnpjBase { get; set; }
        public int CnpjOrdem { get; set; }
        public byte CnpjDv { get; set; }
        public long? Cpf { get; set; }
        public long? IE { get; set; }
        public string Result { get; set; }

        public string CnpjFilialStr { get; set; }
        public long CnpjFilialBase { get; set; }
        public int CnpjFilialOrdem { get; set; }
        public byte CnpjFilialDv { get; set; }
    }
}
