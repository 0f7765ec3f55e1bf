/*
 * Builds configured client objects for the four AD-e web services: status, sending, consultation
 * and return. Each factory method takes a production flag that chooses between the production and
 * homologation URL sets in the cached AD-e settings. It fails early if the chosen URL is missing,
 * applies the shared timeout and adds the global proxy when one is enabled. The methods share no
 * state beyond GeneralSettingsCache and ProxyHelper, so they can be called in any order.
 */
using JalvaTec.eForms.New.CTeServices.StatusADe;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using System;
using JalvaTec.eForms.New.CTeServices.EnvioADe;
using JalvaTec.eForms.New.CTeServices.ConsultaADe;
using JalvaTec.eForms.New.CTeServices.RetornoADe;

namespace JalvaTec.eForms.New.CTeServices.Manager.WSManager
{
    public class WSADeManager
    {
        /// <summary>
        /// Timeout value shared by all four factories, so changing it affects every AD-e client
        /// built here.
        /// </summary>
        public const Int32 TimeOut = 120000;
		
		/// <summary>
		/// For example, GetStatus(false) with an empty homologation StatusUrl throws, even if the
		/// production StatusUrl is filled in, because only the selected environment is checked.
		/// </summary>
		public static StatusServico GetStatus(bool production)
        {
            StatusServico st = new StatusServico();

            if ((production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.StatusUrl))
                || (!production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.StatusUrl)))
                throw new Exception("O processamento foi interrompido pois o WebService de status do AD-e não está cadastrado.");

            st.Url = production ? (GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.StatusUrl : 
				(GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.StatusUrl;
            st.Timeout = TimeOut;

            // When UseProxy is false, Proxy is left unset and the client keeps its default.
            if (ProxyHelper.UseProxy) st.Proxy = ProxyHelper.Proxy;

            return st;
        }
		
		/// <summary>
		/// Follows the same pattern as GetStatus, using SendUrl and building an EnviADe client.
		/// </summary>
		public static EnviADe GetEnvio(bool production)
		{
			EnviADe env = new EnviADe();
			
			// A null or empty SendUrl for the chosen environment throws before the URL is
			// assigned, so callers never get a client with no address.
			if ((production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.SendUrl))
                || (!production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.SendUrl)))
                throw new Exception("O processamento foi interrompido pois o WebService de envio do AD-e não está cadastrado.");

            env.Url = production ? (GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.SendUrl : 
				(GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.SendUrl;
            env.Timeout = TimeOut;

            if (ProxyHelper.UseProxy) env.Proxy = ProxyHelper.Proxy;
			
			return env;
		}
		
		/// <summary>
		/// Follows the same pattern with ConsultUrl, building a ConsultaProc client.
		/// </summary>
		public static ConsultaProc GetConsulta(bool production)
		{
			ConsultaProc con = new ConsultaProc();
			
			if ((production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.ConsultUrl))
                || (!production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.ConsultUrl)))
                throw new Exception("O processamento foi interrompido pois o WebService de consulta do AD-e não está cadastrado.");

            con.Url = production ? (GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.ConsultUrl : 
				(GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.ConsultUrl;
            con.Timeout = TimeOut;

            if (ProxyHelper.UseProxy) con.Proxy = ProxyHelper.Proxy;
			
			return con;
		}
		
		/// <summary>
		/// Follows the same pattern with ReturnUrl, building a RetADe client. The settings are read
		/// from the cache on each call, so later changes to the cached configuration apply to the
		/// next client built.
		/// </summary>
		public static RetADe GetRetorno(bool production)
		{
			RetADe ret = new RetADe();
			
			if ((production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.ReturnUrl))
                || (!production && String.IsNullOrEmpty((GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.ReturnUrl)))
                throw new Exception("O processamento foi interrompido pois o WebService de retorno do AD-e não está cadastrado.");

            ret.Url = production ? (GeneralSettingsCache.ADeConfig).XmlObject.WebServicesProduction.ReturnUrl : 
				(GeneralSettingsCache.ADeConfig).XmlObject.WebServicesHomolog.ReturnUrl;
            ret.Timeout = TimeOut;

            if (ProxyHelper.UseProxy) ret.Proxy = ProxyHelper.Proxy;
			
			return ret;
		}
		
    }
}
