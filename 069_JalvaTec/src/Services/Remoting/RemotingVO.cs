using JalvaTec.eForms.Remoting;
using System;

namespace JalvaTec.Services.Remoting
{
	/// <summary>
	/// Classe RemotingVO que contém os parâmetros necessários para o serviço remoto de processamento de documentos.
	/// </summary>
	public class RemotingVO : System.MarshalByRefObject
	{
		/// <summary>
		/// Remote callers receive a proxy because the class derives from MarshalByRefObject, so
		/// each property get or set travels over the remoting channel. Until assigned, the ids read
		/// as zero and the strings as null.
		/// </summary>
		long _logDocID;
		int _jobID;
		int _threadID;
		string _userLogon;
		string _documentKey;
		string _documentNumber;
		/// <summary>
		/// Until RemotingType is set, it holds the enum's zero value.
		/// </summary>
		private ProcessRemotingType _processRemotingType;

		/// <summary>
		/// Construtor da classe
		/// </summary>
		public RemotingVO()
		{

		}

		/// <summary>
		/// ID de log do documento
		/// </summary>
		public long LogDocID
		{
			get
			{
				return _logDocID;
			}
			set
			{
				_logDocID = value;
			}
		}

		/// <summary>
		/// ID do Job
		/// </summary>
		public int JobID
		{
			get
			{
				return _jobID;
			}
			set
			{
				_jobID = value;
			}
		}

		/// <summary>
		/// ID do Thread
		/// </summary>
		public int ThreadID
		{
			get
			{
				return _threadID;
			}
			set
			{
				_threadID = value;
			}
		}

		/// <summary>
		/// UserLogon da pessoa logada
		/// </summary>
		public string UserLogon
		{
			get
			{
				return _userLogon;
			}
			set
			{
				_userLogon = value;
			}
		}

		/// <summary>
		/// Chave do documento
		/// </summary>
		public string DocumentKey
		{
			get
			{
				return _documentKey;
			}
			set
			{
				_documentKey = value;
			}
		}

		/// <summary>
		/// Número do documento
		/// </summary>
		public string DocumentNumber
		{
			get
			{
				return _documentNumber;
			}
			set
			{
				_documentNumber = value;
			}
		}

		/// <summary>
		/// Indica se trata-se a execução de uma web method ou agente interno
		/// </summary>
		public ProcessRemotingType RemotingType
		{
			get
			{
				return _processRemotingType;
			}
			set
			{
				_processRemotingType = value;
			}
		}
	}
}
