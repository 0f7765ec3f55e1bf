/*
 * Four access kinds valued 0 to 3, with None set apart at 99.
 */
namespace JalvaTec.Services.Business.OutputConnection
{
    public enum AccessTypeEnum
    {
        Express,
        Conventional,
        Supplier,
        Transporter,
        None = 99
    }
}
