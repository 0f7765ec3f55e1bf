/*
 * Loads the ADFS federation and Okta settings from _service into the form's controls, and sends
 * control change events on to DoOperation. Each loader keeps the fetched object in _adfsConfig or
 * _oktaConfig, fields shared with the rest of this partial class. If GetConfig returns null, the
 * loader uses a freshly constructed config object instead. Each section-specific handler returns
 * early while setting or _operation is true. Otherwise it raises its own section's changed flag
 * and then calls DoOperation, so the flags record which sections were edited.
 */
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System;
using System.Windows.Forms;
using JalvaTec.eForms.Services.Business.ADFS;

namespace JalvaTec.Connector.Settings.Controls.General
{
	public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
	{
		#region [[ADFS - CONFIGURAÇÕES]]

		private void LoadADFSConfig()
		{
			// If GetConfig returns null, the null-coalescing operator substitutes a new
			// AdfsConfig, and the assignments below read that object's defaults.
			_adfsConfig = _service.GetConfig<AdfsConfig>(ParametersType.ParamatersADFS) ?? new AdfsConfig();

			// In WinForms, assigning Checked or Text raises the control's change event when the
			// value differs, so any handler wired to these controls runs during loading unless its
			// guard returns early.
			chkEnableFederation.Checked = _adfsConfig.EnableFederation;
			chkSignRequests.Checked = _adfsConfig.IdentityProvider.WantAuthnRequestsSigned;
			txtIdpEntityId.Text = _adfsConfig.IdentityProvider.IdpEntityId;
			txtIdpMetadata.Text = _adfsConfig.IdentityProvider.IdpMetadata;
			txtIdpLogout.Text = _adfsConfig.IdentityProvider.SingleLogoutServiceUrl;

			optSamlBinding.Value = _adfsConfig.IdentityProvider.Binding;

			txtSpdOrganizationName.Text = _adfsConfig.ServiceProvider.OrganizationName;
			txtSpdOrganizationUrl.Text = _adfsConfig.ServiceProvider.OrganizationUrl;
			txtSpdCertificateName.Text = _adfsConfig.ServiceProvider.CertificateName;

			txtSpdMonitorUrl.Text = _adfsConfig.ServiceProvider.MonitorApplicationRootUrl;
			txtSpdMonitorEntityId.Text = _adfsConfig.ServiceProvider.MonitorApplicationEntityId;

			txtSpdColdUrl.Text = _adfsConfig.ServiceProvider.ColdApplicationRootUrl;
			txtSpdColdEntityId.Text = _adfsConfig.ServiceProvider.ColdApplicationEntityId;
		}
		#endregion

		#region [[OKTA CONFIGURAÇÕES]]
		public void LoadOkta()
		{
			// Same null-to-default fallback as LoadADFSConfig, written as an explicit null check
			// instead of the ?? operator; this loader is public, unlike the ADFS one.
			_oktaConfig = _service.GetConfig<ConfigOktaVO>(ParametersType.ParametersOkta);

			if (_oktaConfig == null)
			{
				_oktaConfig = new ConfigOktaVO();
			}

			chkUseOkta.Checked = _oktaConfig.UseOkta;
			txtClientId.Text = _oktaConfig.ClientId;
			txtClientSecret.Text = _oktaConfig.ClientSecret;
			txtUrl.Text = _oktaConfig.Url;
			txtUrleMonitorLogin.Text = _oktaConfig.UrleMonitorLogin;
			txtUrlColdWebLogin.Text = _oktaConfig.UrlColdWebLogin;
			txtUrlLogout.Text = _oktaConfig.UrlLogout;
		}

		#endregion

		/// <summary>
		/// Every ValueChangedControl* handler down to ValueChangedControlPix follows this pattern
		/// and differs only in which flag it sets. The flag is set before DoOperation is called.
		/// </summary>
		private void ValueChangedControlCentral(object sender, EventArgs e)
		{
			// If either flag is true, the event is ignored entirely: no section flag is set and
			// DoOperation is not called.
			if (setting || _operation)
			{
				return;
			}

			_centralChanged = true;
			DoOperation();
		}

		private void ValueChangedControlConfigGeral(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_configGeralChanged = true;
			DoOperation();
		}

		private void ValueChangedControlContingencia(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_contingenciaChanged = true;
			DoOperation();
		}

		private void ValueChangedControlB2B(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_b2bChanged = true;
			DoOperation();
		}

		private void ValueChangedControlDFe(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_dfeChanged = true;
			DoOperation();
		}

		private void ValueChangedControlCold(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_coldChanged = true;
			DoOperation();
		}

		private void ValueChangedControlParametrosConversao(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_parametrosConversaoChanged = true;
			DoOperation();
		}

		private void ValueChangedControlAcessoProxy(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_acessoProxyChanged = true;
			DoOperation();
		}

		private void ValueChangedControlConnectionString(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_connectionStringChanged = true;
			DoOperation();
		}

		private void ValueChangedControlImpressao(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_impressaoChanged = true;
			DoOperation();
		}

		private void ValueChangedControlDocumentoEntrada(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_documentoEntradaChanged = true;
			DoOperation();
		}

		private void ValueChangedControlCertificado(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			// The handler name is singular while the flag it sets is _certificadosChanged.
			_certificadosChanged = true;
			DoOperation();
		}

		private void ValueChangedControlAde(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_adeChanged = true;
			DoOperation();
		}

		private void ValueChangedControlRemotePrint(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_remotePrintChanged = true;
			DoOperation();
		}

		private void ValueChangedControlReprocessamentoAutomatico(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_reprocessamentoAutomaticoChanged = true;
			DoOperation();
		}

		/// <summary>
		/// Marks the federation section, the group whose values LoadADFSConfig reads from
		/// _adfsConfig.
		/// </summary>
		private void ValueChangedControlFederacao(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_federacaoChanged = true;
			DoOperation();
		}

		private void ValueChangedControlDatacenter(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_datacenterChanged = true;
			DoOperation();
		}
		private void ValueChangedControlFrontEnd(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_frontEndChanged = true;
			DoOperation();
		}

		private void ValueChangedControlPix(object sender, EventArgs e)
		{
			if (setting || _operation)
			{
				return;
			}

			_pixChanged = true;
			DoOperation();
		}


		/// <summary>
		/// Unlike the handlers above, this one checks neither setting nor _operation and sets no
		/// section flag; it only calls DoOperation.
		/// </summary>
		private void ValueChangedControl(object sender, EventArgs e)
		{
			DoOperation();
		}
	}
}
