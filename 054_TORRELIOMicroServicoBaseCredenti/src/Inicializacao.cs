/*
 * Registers the Windows credential manager implementation with a SimpleInjector container, and
 * returns the same container so that registrations can be chained.
 */
using SimpleInjector;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;

namespace TORRELIO.MicroServico.Base.CredentialManagement
{
    public static class Inicializacao
    {
        public static Container AdicionarGerenciadorCredenciaisWindows(this Container container)
        {
            // The scoped lifestyle gives one instance per active scope.
            container.Register<IGerenciadorCredenciaisWindows>(() =>
            {
                return new GerenciadorCredenciaisWindowsImpl();
            }, Lifestyle.Scoped);

            return container;
        }
    }
}
