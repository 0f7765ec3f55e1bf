/*
 * Wraps the DCSCLIENTCOMPONENTLib COM client to open a channel to a DCS server and send files
 * synchronously, with replace-existing and the fixed option string "policy=smart;method=zip". It
 * also probes whether a server answers and calls the remote WarningToPrint print-spooler service.
 * Most methods share one lazily created client; the address-less SendFile overload does not call
 * Channel itself and works on whatever channel that client already has. ServerIsOnLine builds its
 * own separate client, and CloseChannel releases the shared one.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace JalvaTec.Services.Util
{
    public class DCSManager
    {
        // Created at its first use: a local forms server (FormsSendProcessor's move to its folder) never needs the COM client.
        DCSCLIENTCOMPONENTLib.DCSClientClass _dcsClient;
        /// <summary>
        /// The single instance created here is reused by both SendFile overloads, OpenChannel,
        /// CloseChannel and WarningToPrintCallService.
        /// </summary>
        DCSCLIENTCOMPONENTLib.DCSClientClass _DCSClient => _dcsClient ?? (_dcsClient = new DCSCLIENTCOMPONENTLib.DCSClientClass());
        public DCSManager()
        {
        }

        /// <summary>
        /// Envia o arquivo para o DGES
        /// </summary>
        /// <param name="serverAddress">Endereco do DCS</param>
        /// <param name="localfilePath">Path DES Local</param>
        /// <param name="fileBox">Nome da Box</param>
        /// <param name="remoteFilePath">Path - DES Remoto</param>
        /// <returns>0 Retorna com sucesso ou Diferente de 0 Se erro</returns>
        public DCSCLIENTCOMPONENTLib.DCSClientRET SendFile(string serverAddress,string localfilePath, string fileBox, string remoteFilePath)
        {
            // hProcess and strProcessResult only satisfy the ref parameters of SendFile; their
            // values after the call are not read.
            int hProcess = 0;
            string strProcessResult = string.Empty;

            DCSCLIENTCOMPONENTLib.DCSClientRET ret = 
                _DCSClient.Channel(serverAddress, "", "");

            
            // A non-zero Channel result is returned as-is and no send is attempted, so callers get
            // the same enum type for connection and transfer failures. Zero means success for
            // both.
            if (ret == 0)
            {
                return _DCSClient.SendFile(
                    DCSCLIENTCOMPONENTLib.DCSCallMode.DCSCallSync,
                    ref hProcess,
                    localfilePath,
                    fileBox,
                    remoteFilePath,
                    DCSCLIENTCOMPONENTLib.DCSFileFlags.FLAG_REPLACE_EXISTING, 
                    "policy=smart;method=zip", 
                    ref strProcessResult);
            }
            else
            {
                return ret;
            }           
        }

        /// <summary>
        /// Unlike the overload above, this one does not call Channel first, so it relies on an
        /// earlier OpenChannel or four-argument SendFile on this manager. Any non-zero return code
        /// collapses to false.
        /// </summary>
        public bool SendFile(string localfilePath, string fileBox, string remoteFilePath)
        {
            int hProcess = 0;
            string strProcessResult = string.Empty;

            DCSCLIENTCOMPONENTLib.DCSClientRET retorno = _DCSClient.SendFile(
                    DCSCLIENTCOMPONENTLib.DCSCallMode.DCSCallSync,
                    ref hProcess,
                    localfilePath,
                    fileBox,
                    remoteFilePath,
                    DCSCLIENTCOMPONENTLib.DCSFileFlags.FLAG_REPLACE_EXISTING,
                    "policy=smart;method=zip",
                    ref strProcessResult);

            return retorno == 0 ? true : false;
        }

        public bool ServerIsOnLine(string serverAddress)
        {
            int hProcess = 0;
            string strProcessResult = string.Empty;

            //Criação do objeto de comunicação com o DCSGesServer
            var dcsClientObj = new DCSCLIENTCOMPONENTLib.DCSClientClass();

            //Pega o retorno da conexão com o servidor do DCS.
            DCSCLIENTCOMPONENTLib.DCSClientRET ret = dcsClientObj.Channel(serverAddress, "", "");

            //Sucesso no retorno da conexão realiza envio de arquivo de "Ping" para verificar se o servidor esta online.
            if (ret == 0)
            {
                // Probes the server by sending an empty file with an empty box and path through
                // the fresh client. Only a SERVER_NOT_FOUND answer to this send makes the method
                // return false.
                DCSCLIENTCOMPONENTLib.DCSClientRET retorno = dcsClientObj.SendFile(
                    DCSCLIENTCOMPONENTLib.DCSCallMode.DCSCallSync,
                    ref hProcess, //Processo null ou blanck            
                    "", //Arquivo de origem null ou blanck
                    "", //Box null ou blanck
                    "", //Diretorio da Box null ou blanck
                    DCSCLIENTCOMPONENTLib.DCSFileFlags.FLAG_REPLACE_EXISTING, //Overwrite
                    "policy=smart;method=zip",
                    ref strProcessResult);

                if (retorno == DCSCLIENTCOMPONENTLib.DCSClientRET.SERVER_NOT_FOUND)
                {
                    return false;
                }
            }

            return true;
        }

        public bool OpenChannel(string serverAddress)
        {
            DCSCLIENTCOMPONENTLib.DCSClientRET ret =
                _DCSClient.Channel(serverAddress, "", "");

            if (ret == 0)
                return true;

            return false;
        }

        public bool CloseChannel()
        {
            try
            {
                // Releases the shared client through the interop marshaller. Only
                // MarshalDirectiveException is turned into false; any other exception reaches the
                // caller.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_DCSClient);
            }
            catch (System.Runtime.InteropServices.MarshalDirectiveException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calls the remote WarningToPrint service for one file with a single copy and link index
        /// 0. It returns true only when the call succeeds and the service sets a non-zero error
        /// code, and errorMessage is then the server's result text. A zero code returns false with
        /// errorInfo's text, and a failed call returns false with a fixed "server not found"
        /// message.
        /// </summary>
        public bool WarningToPrintCallService(string inputFilePath, string printerName, string user, string jobTitle, out string errorMessage)
        {
            long numberOfCopies = 1L;
	        int linkIndex       = 0;   
            string serverResult = string.Empty;

            // The same ErrorWrapper object is assigned to orientation, raw flag, duplex, input
            // tray, intervention types and errorInfo. All of them are passed by ref as object
            // arguments.
            ErrorWrapper missingValue = new ErrorWrapper(10);

	        Object errorCode         = 0;
	        // Only the file name travels to the service, with ".lock" removed:
	        // "C:\spool\job1.pdf.lock" becomes "job1.pdf".
	        Object fileName          = Path.GetFileName(inputFilePath).Replace(".lock", "");
	        Object printerObject     = printerName;
	        Object userObject        = user;
	        Object jobTitleObject    = jobTitle;
	        Object copies            = numberOfCopies;
	        Object headLink          = linkIndex;
	        Object orientation       = missingValue;
	        Object rawFlagString     = missingValue;
	        Object duplexPrint       = missingValue;
	        Object defaultInputTray  = missingValue;
	        Object userInterventionTypes = missingValue;

            Object errorInfo = missingValue;

            var retorno = _DCSClient.CallService("DPSPrintersPermissions.PrintSpooler.WarningToPrint", ref errorCode, ref serverResult, ref fileName, ref printerObject, ref userObject, ref jobTitleObject, ref copies, ref headLink, ref orientation, ref rawFlagString, ref duplexPrint, ref defaultInputTray, ref userInterventionTypes, ref errorInfo);
            // A blank error code is replaced with "6" before conversion, so Convert.ToInt32 never
            // sees an empty string and a blank code counts as non-zero.
            if (string.IsNullOrWhiteSpace(errorCode.ToString())) errorCode = "6";
            int erro = Convert.ToInt32(errorCode);

            if (retorno == DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
            {                
                if (erro != 0)
                {                    
                    errorMessage = serverResult;
                    return true;
                }
                else
                {
                    errorMessage = errorInfo.ToString();
                    return false;
                }
            }
            else
            {
                errorMessage = "Servidor não encontrado.";
                return false;
            }

        }
    }
}
