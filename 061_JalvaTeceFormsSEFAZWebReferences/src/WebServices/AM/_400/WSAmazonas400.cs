/*
 * Builds and calls SOAP clients for one set of 4.00 web service endpoints, overriding the
 * WSDefault400 operations. Each operation is a pair. A GetWS method creates a generated client,
 * points it at wsParams.Url with wsParams.TimeOut, attaches the optional client certificate and
 * proxy, and rewrites the process-wide ServicePointManager certificate check and protocol list.
 * The matching CallWS method gets that client, sends the request XML, passes the reply through
 * WSHelper.VerifyWSReturn and disposes the client. Because ServicePointManager settings are
 * static, each GetWS call also changes every other HTTPS connection the process opens afterwards.
 */
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMRecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMRetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAMStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaCadastro400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.AM._400
{
	/// <summary>
	/// Callers reach this class through Instance rather than by constructing it, so every caller
	/// gets the same object.
	/// </summary>
	internal class WSAmazonas400 : WSDefault400
	{
		/// <summary>
		/// Backing field for Instance; it stays null until Instance is first read.
		/// </summary>
		public static WSAmazonas400 _instance;

		public static WSAmazonas400 Instance
		{
			// Creates the object on first read and returns the stored one afterwards. The check
			// and the assignment are two separate steps with no lock.
			get { return _instance ?? (_instance = new WSAmazonas400()); }
		}

		#region Autorizacao

		/// <summary>
		/// Returns the client as object so the override matches the base signature; CallWSAuthorize
		/// casts it back to NfeAutorizacao4Soap.
		/// </summary>
		public override object GetWSAuthorize(WSParams wsParams)
		{
			var NfeAutorizacao4Soap = new NfeAutorizacao4Soap();
			NfeAutorizacao4Soap.Url = wsParams.Url;
			NfeAutorizacao4Soap.Timeout = wsParams.TimeOut;

			// A null certificate is skipped, so the request goes out without client-certificate
			// authentication rather than failing here.
			if (wsParams.Certificate != null)
				NfeAutorizacao4Soap.ClientCertificates.Add(wsParams.Certificate);

			// Replaces the global callback with one that accepts a server certificate only when
			// SslPolicyErrors is None. Name mismatches, chain errors and missing certificates all
			// make the TLS handshake fail.
			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			// Proxy is assigned only when UseProxy is true; otherwise the client keeps its default
			// proxy setting.
			if (wsParams.UseProxy)
				NfeAutorizacao4Soap.Proxy = wsParams.Proxy;

			// Sets SSL 3 alone. When ValidDotVersion below is true, this value is overwritten at
			// once, so it only survives when ValidDotVersion is false.
			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			// Ors a raw numeric protocol value with TLS 1.2, 1.1 and 1.0, plus SSL 3 only when
			// UseSSL3 is set. The (SecurityProtocolType)0 branch adds no flag. Example: UseSSL3
			// false and ValidDotVersion true gives the four values without Ssl3. With both false,
			// neither line runs and whatever protocol list was already set stays in force.
			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			// The client is not disposed here; ownership passes to the caller, and the CallWS
			// methods dispose it in a using block.
			return NfeAutorizacao4Soap;
		}

		/// <summary>
		/// Picks the send form from CompactSend. The zip call takes SendXml unchanged, while the
		/// plain call first extracts the element named enviNFe through WSHelper.GetXmlNode.
		/// </summary>
		public override string CallWSAuthorize(WSParams wsParams)
		{
			var call = GetWSAuthorize(wsParams);
			// The using block disposes the client after the call returns or throws. That includes
			// the case where VerifyWSReturn raises on the reply.
			using ((NfeAutorizacao4Soap)call)
			{
				if (wsParams.CompactSend)
					return WSHelper.VerifyWSReturn(((NfeAutorizacao4Soap)call).nfeAutorizacaoLoteZip(wsParams.SendXml));
				else
					return WSHelper.VerifyWSReturn(((NfeAutorizacao4Soap)call).nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
			}
		}

		/// <summary>
		/// Same setup as GetWSAuthorize but builds an NfeRetAutorizacao4Soap client, so the URL in
		/// wsParams must belong to that service.
		/// </summary>
		public override object GetWSRetAuthorize(WSParams wsParams)
		{
			var NfeRetAutorizacao4Soap = new NfeRetAutorizacao4Soap();
			NfeRetAutorizacao4Soap.Url = wsParams.Url;
			NfeRetAutorizacao4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeRetAutorizacao4Soap.ClientCertificates.Add(wsParams.Certificate);

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseProxy)
				NfeRetAutorizacao4Soap.Proxy = wsParams.Proxy;

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeRetAutorizacao4Soap;
		}

		/// <summary>
		/// Sends the element named consReciNFe from SendXml. There is no compact branch here, so
		/// CompactSend has no effect.
		/// </summary>
		public override string CallWSRetAuthorize(WSParams wsParams)
		{
			var call = GetWSRetAuthorize(wsParams);
			using ((NfeRetAutorizacao4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeRetAutorizacao4Soap)call).nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
			}
		}

		/// <summary>
		/// Builds the same NfeAutorizacao4Soap client as GetWSAuthorize, with identical
		/// certificate, proxy and protocol handling.
		/// </summary>
		public override object GetWSReceipt(WSParams wsParams)
		{
			var NfeAutorizacao4Soap = new NfeAutorizacao4Soap();
			NfeAutorizacao4Soap.Url = wsParams.Url;
			NfeAutorizacao4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeAutorizacao4Soap.ClientCertificates.Add(wsParams.Certificate);

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseProxy)
				NfeAutorizacao4Soap.Proxy = wsParams.Proxy;

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeAutorizacao4Soap;
		}

		/// <summary>
		/// Always uses the uncompressed batch call with the enviNFe element, even when CompactSend
		/// is set; only CallWSAuthorize offers the zip path.
		/// </summary>
		public override string CallWSReceipt(WSParams wsParams)
		{
			var call = GetWSReceipt(wsParams);
			using ((NfeAutorizacao4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeAutorizacao4Soap)call).nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
			}
		}

		/// <summary>
		/// Same steps as GetWSRetAuthorize. Proxy is set before the callback, but the two settings
		/// do not depend on each other, so the order has no effect.
		/// </summary>
		public override object GetWSRetReceipt(WSParams wsParams)
		{
			var NfeRetAutorizacao4Soap = new NfeRetAutorizacao4Soap();
			NfeRetAutorizacao4Soap.Url = wsParams.Url;
			NfeRetAutorizacao4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeRetAutorizacao4Soap.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				NfeRetAutorizacao4Soap.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeRetAutorizacao4Soap;
		}

		/// <summary>
		/// Identical request to CallWSRetReceipt's sibling CallWSRetAuthorize: the consReciNFe
		/// element sent to nfeRetAutorizacaoLote.
		/// </summary>
		public override string CallWSRetReceipt(WSParams wsParams)
		{
			var call = GetWSRetReceipt(wsParams);
			using ((NfeRetAutorizacao4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeRetAutorizacao4Soap)call).nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
			}
		}

		#endregion

		#region Consulta
		/// <summary>
		/// Builds an NfeConsulta4Soap client with the shared certificate, proxy and global TLS
		/// setup.
		/// </summary>
		public override object GetWSConsult(WSParams wsParams)
		{
			var NfeConsulta4Soap = new NfeConsulta4Soap();
			NfeConsulta4Soap.Url = wsParams.Url;
			NfeConsulta4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeConsulta4Soap.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				NfeConsulta4Soap.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeConsulta4Soap;
		}

		/// <summary>
		/// Sends the element named consSitNFe. If SendXml lacks that element, the result depends on
		/// WSHelper.GetXmlNode before any request is made.
		/// </summary>
		public override string CallWSConsult(WSParams wsParams)
		{
			var call = GetWSConsult(wsParams);
			using ((NfeConsulta4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeConsulta4Soap)call).nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
			}
		}
		#endregion

		#region Inutilizacao

		/// <summary>
		/// Builds an NfeInutilizacao4Soap client; like the other GetWS methods, it leaves the
		/// global ServicePointManager settings changed after it returns.
		/// </summary>
		public override object GetWSNullify(WSParams wsParams)
		{
			var NfeInutilizacao4Soap = new NfeInutilizacao4Soap();
			NfeInutilizacao4Soap.Url = wsParams.Url;
			NfeInutilizacao4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeInutilizacao4Soap.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				NfeInutilizacao4Soap.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeInutilizacao4Soap;
		}

		/// <summary>
		/// Extracts the inutNFe element from SendXml and sends it to nfeInutilizacaoNF.
		/// </summary>
		public override string CallWSNullify(WSParams wsParams)
		{
			var call = GetWSNullify(wsParams);
			using ((NfeInutilizacao4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeInutilizacao4Soap)call).nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
			}
		}
		#endregion

		#region ConsStatusServico
		/// <summary>
		/// Builds an NfeStatusServico4Soap client using the same settings flow as the other
		/// operations.
		/// </summary>
		public override object GetWSServiceStatus(WSParams wsParams)
		{
			var NfeStatusServico4Soap = new NfeStatusServico4Soap();
			NfeStatusServico4Soap.Url = wsParams.Url;
			NfeStatusServico4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				NfeStatusServico4Soap.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				NfeStatusServico4Soap.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return NfeStatusServico4Soap;
		}

		/// <summary>
		/// Extracts the consStatServ element and sends it to nfeStatusServicoNF, returning the
		/// checked reply text.
		/// </summary>
		public override string CallWSServiceStatus(WSParams wsParams)
		{
			var call = GetWSServiceStatus(wsParams);
			using ((NfeStatusServico4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((NfeStatusServico4Soap)call).nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
			}
		}
		#endregion

		#region RecepcaoEvento
		/// <summary>
		/// Builds a RecepcaoEvento4Soap client with the shared certificate, proxy and protocol
		/// setup.
		/// </summary>
		public override object GetWSEventReceipt(WSParams wsParams)
		{
			var RecepcaoEvento4Soap = new RecepcaoEvento4Soap();
			RecepcaoEvento4Soap.Url = wsParams.Url;
			RecepcaoEvento4Soap.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				RecepcaoEvento4Soap.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				RecepcaoEvento4Soap.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return RecepcaoEvento4Soap;
		}

		/// <summary>
		/// Extracts the envEvento element and passes it to nfeRecepcaoEvento. The client is
		/// disposed once the checked reply string is built.
		/// </summary>
		public override string CallWSEventReceipt(WSParams wsParams)
		{
			var call = GetWSEventReceipt(wsParams);
			using ((RecepcaoEvento4Soap)call)
			{
				return WSHelper.VerifyWSReturn(((RecepcaoEvento4Soap)call).nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
			}
		}
		#endregion

		#region ConsultaCadastro

		/// <summary>
		/// Builds a CadConsultaCadastro4 client. Its URL, timeout, certificate and proxy come from
		/// wsParams exactly as in the other GetWS methods.
		/// </summary>
		public override object GetWSRegisterConsult(WSParams wsParams)
		{
			var CadConsultaCadastro4 = new CadConsultaCadastro4();
			CadConsultaCadastro4.Url = wsParams.Url;
			CadConsultaCadastro4.Timeout = wsParams.TimeOut;

			if (wsParams.Certificate != null)
				CadConsultaCadastro4.ClientCertificates.Add(wsParams.Certificate);

			if (wsParams.UseProxy)
				CadConsultaCadastro4.Proxy = wsParams.Proxy;

			ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

			if (wsParams.UseSSL3) ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

			if (WSHelper.ValidDotVersion())
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)12288 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls | (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

			return CadConsultaCadastro4;
		}

		/// <summary>
		/// The cast in the using statement matches the concrete type GetWSRegisterConsult returns,
		/// so it cannot fail for this pairing.
		/// </summary>
		public override string CallWSRegisterConsult(WSParams wsParams)
		{
			var call = GetWSRegisterConsult(wsParams);
			using ((CadConsultaCadastro4)call)
			{
				// The element name here is ConsCad, capitalised unlike the other request roots,
				// and is passed to WSHelper.GetXmlNode as written.
				return WSHelper.VerifyWSReturn(((CadConsultaCadastro4)call).consultaCadastro(WSHelper.GetXmlNode(wsParams.SendXml, "ConsCad")));
			}
		}
		#endregion
	}
}
