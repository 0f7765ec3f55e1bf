/*
 * Contract that pairs a string key with a method returning an IBusinessService.
 */
namespace JalvaTec.Core.Service
{
    public interface ICreateService
    {
        string Key();

        IBusinessService Service();
    }
}
