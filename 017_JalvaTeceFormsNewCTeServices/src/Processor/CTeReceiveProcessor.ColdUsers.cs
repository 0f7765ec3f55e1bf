/*
 * Builds an adjustment process for a document key, and creates portal users for the party CNPJs in
 * a CT-e XML, giving each user search rights on cold connections. CreateColdUserAutomatic reads
 * four job flags and parses the XML once. For each party that is turned on (rem, exped, receb,
 * dest), it passes that party's CNPJ and a field name to CreateUser. CreateUser finds or inserts a
 * user named after the CNPJ. It then walks the connections returned by GetColdConnections and adds
 * a permission holding the masked CNPJ wherever the connection's metadata allows that field and no
 * matching permission exists yet. GetAdjustProcess does not depend on the rest and returns an
 * unsaved PedAjuste process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.Services.Business.Job;
using JalvaTec.eForms.Services.Business.Layout;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.Validation.Validators;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.Abstract;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Handler.CTe;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Mount.CTe.Helper;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Listener.CTe;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process.Report.Automatic.Start;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Model.VO.CTe;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Reject;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process.Report.InvoiceNew;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Process;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Receiver;
using JalvaTec.eForms.New.Core.Business.Model.Enum.Process;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Process.Report;
using JalvaTec.eForms.New.Core.Business.Model.VO.Config.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.User;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Unmount;
using JalvaTec.eForms.New.Core.Business.Model.Enum.Layout;
using Oblato.XmlExtension;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Process.Preview;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.Abstract.Report;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.Enum.Layout.Paper;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe.Report.Anteceding;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe.Report.Cancel;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe.Report.DACTE;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe.Report.Inutilization;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor.CTe.Report.MDe;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
	/// <summary>
	/// Process Class for CT-e Receive Process implementation
	/// </summary>
	public partial class CTeReceiveProcessor : AbstractReceiveProcessor
	{
		#region Protected Methods

		/// <summary>
		/// Returns a process that is not yet saved, with status NotProcessed and kind PedAjuste,
		/// tied to the given log document. The key is formatted into the XML without escaping.
		/// </summary>
		protected ProcessVO GetAdjustProcess(TorrelioJobVO job, string key, long logdocid)
		{
			var processo = new ProcessVO();
			// The process data takes the job's encode and compress type, so stored content follows
			// the job setting.
			processo.ProcessData = new ProcessDataVO(job.JobConfigXmlObject.Fields.EncodeCompressType);
			processo.StartDate = DateTime.Now;
			processo.Connection = job.TorrelioLinkComponent.OutputConnection;
			processo.ConnectionId = job.TorrelioLinkComponent.OutputConnection.Id;
			processo.ProcessData.DocumentLegacy = string.Format("<ajustar><chave>{0}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>", key);
			processo.ProcessData.ProcessFileName = "Automatic-ped-ajuste.xml";
			processo.Job = job;
			processo.JobId = job.Id;
			processo.LogDocId = logdocid;
			processo.Kind = ProcessorEnum.PedAjuste;
			processo.ProcessStatus = ProcessStatusEnum.NotProcessed;
			return processo;
		}

		private void CreateColdUserAutomatic(TorrelioCteJobVO job, string xml)
		{
			var createUserForRem = job.JobConfigXmlObject.Fields.CreateUserForRem;
			var createUserForExped = job.JobConfigXmlObject.Fields.CreateUserForExped;
			var createUserForReceb = job.JobConfigXmlObject.Fields.CreateUserForReceb;
			var createUserForDest = job.JobConfigXmlObject.Fields.CreateUserForDest;

			// Uses the non-short-circuit | on booleans, which gives the same result as ||. The XML
			// is parsed only when at least one flag is set.
			if (createUserForRem | createUserForExped | createUserForReceb | createUserForDest)
			{
				// Namespaces are stripped so that FindElement and FindChild can match plain local
				// names such as infCte and CNPJ.
				var xDoc = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(xml));

				if (createUserForRem)
				{
					// The ?. chain yields null when infCte or the party element is missing. A null
					// or empty CNPJ, such as for a party that has no CNPJ element, creates no
					// user.
					var cnpj = xDoc.FindElement("infCte")?.FindChild("rem")?.FindChild("CNPJ").ValueOrDefault();
					if (!string.IsNullOrEmpty(cnpj))
						CreateUser(cnpj, "REM_CNPJ");
				}

				if (createUserForExped)
				{
					var cnpj = xDoc.FindElement("infCte")?.FindChild("exped")?.FindChild("CNPJ").ValueOrDefault();
					if (!string.IsNullOrEmpty(cnpj))
						CreateUser(cnpj, "EXPED_CNPJ");
				}

				if (createUserForReceb)
				{
					var cnpj = xDoc.FindElement("infCte")?.FindChild("receb")?.FindChild("CNPJ").ValueOrDefault();
					if (!string.IsNullOrEmpty(cnpj))
						CreateUser(cnpj, "RECEB_CNPJ");
				}

				if (createUserForDest)
				{
					var cnpj = xDoc.FindElement("infCte")?.FindChild("dest")?.FindChild("CNPJ").ValueOrDefault();
					if (!string.IsNullOrEmpty(cnpj))
						CreateUser(cnpj, "DEST_CNPJ");
				}
			}
		}

		/// <summary>
		/// Looks the user up by name, so repeated calls for the same CNPJ reuse one account and
		/// only add missing permissions.
		/// </summary>
		private void CreateUser(string cnpj, string fieldName)
		{
			var user = _servicesPool.UserService.FindByName(cnpj);
			if (user == null)
			{
				// The first password is the CNPJ encrypted with CryptographyHelper.DefaultKey, and
				// ChangePassword forces it to be replaced at the user's first login.
				var userToInsert = new UserVO
				{
					ChangePassword = true,
					IsAdmin = false,
					IsMaster = false,
					Name = cnpj,
					Password = CryptographyHelper.Encrypt(CryptographyHelper.DefaultKey, cnpj),
					TabMonitor = (short)TabMonitor.ProcessedDocuments.GetHashCode()
				};

				// Only cold download and requests are granted. Every screen and process action
				// below is turned off.
				userToInsert.UserConfigXml.Fields.AllowDownloadCold = true;
				userToInsert.UserConfigXml.Fields.AllowRequests = true;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForProcessedDocuments = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForInvalidDocuments = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForRelatedDocuments = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForControlledPrint = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForEntryDocuments = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForInvalidEntryDocuments = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForProcessManager = false;
				userToInsert.UserConfigXml.Fields.AllowDisplayScreenForUnauthorizedEvents = false;
				userToInsert.UserConfigXml.Fields.Processes.ReprocessLastRejectedEvent = false;
				userToInsert.UserConfigXml.Fields.Processes.CreateAdjustProcess = false;

				// The saved user is kept so that user.Id is filled in for the permission records.
				user = _servicesPool.UserService.SaveOrUpdate(userToInsert);
			}

			var coldConnections = GetColdConnections((TorrelioCteJobVO)(object)_cteProcessor.TorrelioJob);

			foreach (var ncon in coldConnections)
			{
				var metaXml = XDocument.Parse(ncon.MetadataFile);

				// A connection qualifies only if a search element has a name equal to fieldName
				// and an allowable attribute exactly equal to "True", compared case-sensitively.
				if (metaXml.FindElements("search")
					.Any(x => x.Attribute("name").ValueOrDefault() == fieldName
						&& x.Attribute("allowable").ValueOrDefault() == "True"))
				{
					var usrPermissions = _servicesPool.ColdPermissionService.FindUserColdPermissions(user.Id, ncon.Id);

					// Pads the number to 14 digits and then inserts the separators. Example:
					// "12345678000199" becomes "12.345.678/0001-99", and a 13-digit value gains a
					// leading zero first.
					string maskedCNPJ = cnpj.PadLeft(14, '0').Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");

					// Contains means that an existing expression which includes this masked CNPJ
					// among other text also blocks a duplicate.
					if (!usrPermissions.Any(x => x.FieldName == fieldName
						&& x.Expression != null && x.Expression.Contains(maskedCNPJ)))
					{
						var permission = new ColdPermissionVO();
						permission.ColdConnectionId = ncon.Id;
						permission.UserId = user.Id;
						permission.Expression = maskedCNPJ;
						permission.FieldName = fieldName;
						_servicesPool.ColdPermissionService.SaveOrUpdate(permission);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the job has no link component. Otherwise it collects the job's own
		/// output connection if that is a cold connection, plus the cold outputs of the link
		/// group's children.
		/// </summary>
		private List<ColdConnectionVO> GetColdConnections(TorrelioCteJobVO job)
		{
			if (job.TorrelioLinkComponent == null) return null;

			var coldConnections = new List<ColdConnectionVO>();

			if (job.TorrelioLinkComponent.OutputConnection is ColdConnectionVO)
			{
				coldConnections.Add(job.TorrelioLinkComponent.OutputConnection as ColdConnectionVO);
			}

			// The group check reads _cteProcessor.TorrelioJob rather than the parameter.
			// CreateUser passes that same job in.
			if (_cteProcessor.TorrelioJob.TorrelioLinkComponent is JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO linkGroup
				&& linkGroup.Children.Count > 0)
			{
				foreach (var ncon in linkGroup.Children)
				{
					if (ncon.OutputConnection.ConnectionType == OutputConnectionType.Cold)
					{
						coldConnections.Add(ncon.OutputConnection as ColdConnectionVO);
					}
				}
			}

			return coldConnections;
		}
		#endregion    
	}
}
