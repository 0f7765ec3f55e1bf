/*
 * Plain data holder for a seller's name, password, CPF, RG and a Conventional flag, exposed as an
 * IUserVO.
 */
using JalvaTec.eForms.DataServices.ConvertData;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class SellerVO : IUserVO
    {
        public string Name { get; set; }
        public string Password { get; set; }
        public string CPF { get; set; }
        public string RG { get; set; }
        public bool Conventional { get; set; }
    }
}
