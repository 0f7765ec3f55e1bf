/*
 * Holds an email account id and a receivers string.
 */
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigPrintBlockVO
    {
        public int EmailAccountId { get; set; }
        public string EmailReceivers { get; set; }
    }
}
