/*
 * Supplier record returned by SelderixServiceImpl.FindSupplier as an IUserVO, looked up by CNPJ or
 * CPF.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class SupplierVO : IUserVO
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public string CNPJorCPF { get; set; }

        public string IEorRG { get; set; }

        public string Email { get; set; }
    }
}
