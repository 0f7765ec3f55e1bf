/*
 * Holds eight parameter objects as static properties, which LoadCache fills from the parameters
 * service of a pool taken from the Spring context. Every property is null until LoadCache runs.
 * After it runs none is, and a later call re-reads and replaces all eight.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Cache
{
    public static class GeneralSettingsCache
    {
        /// <summary>
        /// Looked up once, on first use of the class; if this lookup throws, the type initializer
        /// fails and the class cannot be used afterwards.
        /// </summary>
        private static IServicesPool _pool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");


        public static ParametersADeVO ADeConfig { get; private set; }
        public static ParametersB2BVO B2BConfig { get; private set; }
        public static ParametersGeneralSettingsVO GeneralSettingsConfig { get; private set; }
        public static ParametersAutomaticReprocessingVO AutomaticReprocessingConfig { get; private set; }
        public static ParametersProxyVO ProxyConfig { get; private set; }
        public static ParametersConversionVO ConversionConfig { get; private set; }
        public static ParametersPrintVO PrintConfig { get; private set; }
        public static ParametersContingencyVO ContingencyConfig { get; private set; }

        public static void LoadCache()
        {
            // When GetConfig returns null, a freshly constructed value object stands in, so
            // callers can read each property without a null check once LoadCache has run.
            ADeConfig = _pool.ParametersService.GetConfig<ParametersADeVO>() ?? new ParametersADeVO();
            B2BConfig = _pool.ParametersService.GetConfig<ParametersB2BVO>() ?? new ParametersB2BVO();
            GeneralSettingsConfig = _pool.ParametersService.GetConfig<ParametersGeneralSettingsVO>() ?? new ParametersGeneralSettingsVO();
            AutomaticReprocessingConfig = _pool.ParametersService.GetConfig<ParametersAutomaticReprocessingVO>() ?? new ParametersAutomaticReprocessingVO();
            ProxyConfig = _pool.ParametersService.GetConfig<ParametersProxyVO>() ?? new ParametersProxyVO();
            ConversionConfig = _pool.ParametersService.GetConfig<ParametersConversionVO>() ?? new ParametersConversionVO();
            PrintConfig = _pool.ParametersService.GetConfig<ParametersPrintVO>() ?? new ParametersPrintVO();
            ContingencyConfig = _pool.ParametersService.GetConfig<ParametersContingencyVO>() ?? new ParametersContingencyVO();
        }
    }
}
