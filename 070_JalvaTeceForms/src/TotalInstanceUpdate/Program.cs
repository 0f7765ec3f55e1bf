/*
 * Runs a command-line maintenance pass over product instance records and returns a Result code as
 * the process exit code. Up to three positional arguments are read: module number, an industrial
 * id and a CPFCNPJ value. A TotalInstanceUpdateServices object is created, then three phases run
 * in order for the chosen module: update instance records, update NFe connections, and sync
 * service instances. A failure in any phase is written to the event viewer and ends the run with a
 * phase-specific Result, so later phases are skipped.
 */
using JalvaTec.eForms.TotalInstanceUpdate.Services;
using JalvaTec.eForms.TotalInstanceUpdate.Util;
using System;

namespace JalvaTec.eForms.TotalInstanceUpdate
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // Patch is the default when the first argument is missing or not numeric.
            Module module = Module.Patch;
            string IdIndustrial = null;
            string CPFCNPJ = null;

            try
            {
                // A numeric value that matches no Module member still casts without error; no
                // switch case then matches, so nothing runs and Sucesso is returned.
                module = (Module)Convert.ToInt32(args[0]);
            }
            catch (Exception)
            {
            }

            try
            {
                // A missing argument throws IndexOutOfRangeException, which is swallowed and
                // leaves the value null.
                IdIndustrial = args[1].ToString();
            }
            catch (Exception)
            {
            }

            try
            {
                CPFCNPJ = args[2].ToString();
            }
            catch (Exception)
            {
            }

            TotalInstanceUpdateServices totalInstanceService;
            Result retorno;

            try
            {
                // A failure here is reported as ErroConexaoBanco, which suggests the constructor
                // opens the database connection.
                totalInstanceService = new TotalInstanceUpdateServices();
            }
            catch (Exception e1)
            {
                Utility.WriteExceptionOnEventViewer(e1);
                retorno = Result.ErroConexaoBanco;
                // The exit code is the enum's hash code.
                return retorno.GetHashCode();
            }

            try
            {
                switch (module)
                {
                    // Connector passes null to the Cold update, while Cold passes the industrial
                    // id from the command line.
                    case Module.Connector:
                        totalInstanceService.UpdateConnectorServicesNFeMDFeInstances();
                        totalInstanceService.UpdateConnectorServicesCTeInstances();
                        totalInstanceService.UpdateDFeInstances();
                        totalInstanceService.UpdateColdServerIdentifier();
                        totalInstanceService.UpdateColdInstances(null);
                        totalInstanceService.UpdateColdFileGeneratorInstances();
                        break;
                    case Module.Entry:
                        totalInstanceService.UpdateTotalEntryInstances();
                        break;
                    case Module.Cold:
                        totalInstanceService.UpdateColdInstances(IdIndustrial);
                        break;
                    case Module.Patch:
                        // Entry and Patch run the same record update; they differ only in that
                        // Patch also updates NFe connections in the next phase.
                        totalInstanceService.UpdateTotalEntryInstances();
                        break;
                }
            }
            catch(Exception e2)
            {
                Utility.WriteExceptionOnEventViewer(e2);
                retorno = Result.ErroAtualizandoRegistro;
                return retorno.GetHashCode();
            }

            try
            {
                // Only Connector and Patch touch NFe connections; Entry and Cold pass through this
                // phase unchanged.
                switch (module)
                {
                    case Module.Connector:
                        totalInstanceService.UpdateNFeConnections();
                        break;
                    case Module.Patch:
                        totalInstanceService.UpdateNFeConnections();
                        break;
                }
            }
            catch (Exception e3)
            {
                Utility.WriteExceptionOnEventViewer(e3);
                retorno = Result.ErroAtualizandoConexoes;
                return retorno.GetHashCode();
            }

            try
            {
                switch (module)
                {
                    case Module.Connector:
                        totalInstanceService.SyncConnnectorServiceNFeMDFeInstances();
                        totalInstanceService.SyncConnnectorServiceCTeInstances();
                        // Connector syncs Cold services with both filters null, while the Cold
                        // module passes both command-line values.
                        totalInstanceService.SyncColdServiceInstances(null,null);
                        totalInstanceService.SyncDFeServiceInstances();
                        totalInstanceService.SyncColdFileGeneratorServiceInstances();
                        break;
                    case Module.Entry:
                        totalInstanceService.SyncEntryServiceInstances();
                        break;
                    case Module.Cold:
                        totalInstanceService.SyncColdServiceInstances(IdIndustrial,CPFCNPJ);
                        break;
                    case Module.Patch:
                        totalInstanceService.SyncEntryServiceInstances();
                        break;
                }
            }
            catch (Exception e4)
            {
                Utility.WriteExceptionOnEventViewer(e4);
                retorno = Result.ErroSincronizandoInstancias;
                return retorno.GetHashCode();
            }
            // Sucesso is reached only when no phase threw.
            retorno = Result.Sucesso;
            return retorno.GetHashCode();
        }
    }
}
