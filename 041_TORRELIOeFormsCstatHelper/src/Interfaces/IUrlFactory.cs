/*
 * Contract for turning an integer cstat code into a URL string.
 */
namespace TORRELIO.eForms.CstatHelper.Interfaces
{
    public interface IUrlFactory
    {
        string GetUrl(int cstat);
    }
}
