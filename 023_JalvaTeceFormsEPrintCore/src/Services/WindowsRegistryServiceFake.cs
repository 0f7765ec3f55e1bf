/*
 * GsPath returns the path given at construction instead of reading the registry; other inherited
 * members are unchanged.
 */
namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class WindowsRegistryServiceFake : WindowsRegistryService
    {
        private string _gsPath;

        public WindowsRegistryServiceFake(string gsPath)
        {
            _gsPath = gsPath;
        }

        public override string GsPath()
        {
            return _gsPath;
        }
    }
}
