/*
 * Carrier record with name, password, CNPJ, IE and email, returned by
 * SelderixServiceImpl.FindCarrier as an IUserVO.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class CarrierVO : IUserVO
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public string CNPJ { get; set; }

        public string IE { get; set; }

        public string Email { get; set; }
    }
}
