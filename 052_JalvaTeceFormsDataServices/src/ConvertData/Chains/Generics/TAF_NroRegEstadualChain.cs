/*
 * Checks a single field that holds either a TAF code or a NroRegEstadual, telling them apart by
 * length. Values longer than 12 characters are checked as NroRegEstadual (digits only, at most
 * 25); shorter or equal ones are checked as TAF (exactly 12 digits). Errors are recorded under the
 * literal tag names "TAF" or "NroRegEstadual" rather than Tag, and the next link runs after either
 * branch.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Verifies the element TAF / NroRegEstadual 
    /// </summary>
    public class TAF_NroRegEstadualChain : AbstractVerifyChain, IVerifyChain
    {
        #region Constants

        /// <summary>
        /// TAF max value length
        /// </summary>
        private static readonly int _taf = 12;
        /// <summary>
        /// NroRegEstadual max value length
        /// </summary>
        private static readonly int _nroRegEstadual = 25;

        #endregion
        
        /// <summary>
        /// Constructor of TAF_NroRegEstadualChain class
        /// </summary>
        /// <param name="next">Next method that will be executed</param>
        /// <param name="id">Unique Identification</param>
        /// <param name="group">Segment</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Can be empty</param>
        public TAF_NroRegEstadualChain(IVerifyChain next, string id, string group, string tag, bool empty) : base(next, id, group, tag, empty) { }

        /// <summary>
        /// Execute and valid TAF_NroRegEstadualChain segment
        /// </summary>
        /// <param name="line">Txt line divided in its parts</param>
        /// <param name="command">Parameters required to validate segments in their given specific chain</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string data = line[0];
                // Here erro true means the value is still acceptable; each failed check sets it to
                // false, and false is what triggers the error record.
                bool erro = true; 

                // A 13-character value goes to the NroRegEstadual checks; an 11-character one goes
                // to TAF, where it fails the exact length.
                if (data.Length > _taf)
                {
                    #region NroRegEstadual

                    if (string.IsNullOrEmpty(data))
                    {
                        if (!Empty)
                            erro = false;
                    }
                    else
                    {
                        // The loop does not stop early; one non-digit anywhere is enough to fail.
                        foreach (char valid in data.ToCharArray())
                        {
                            if (!char.IsDigit(valid))
                                erro = false;
                        }

                        if (data.Length > _nroRegEstadual)
                            erro = false;
                    }
                                        
                    if (!erro)
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "NroRegEstadual", string.Format(ChainsConstants.msgTAFNroRegEstadual, "NroRegEstadual", _nroRegEstadual, data), ""));

                    #endregion
                }
                else
                {
                    #region TAF
               
                    // A blank value always lands in this branch, since its length is 0; it is
                    // accepted only when Empty is set.
                    if (string.IsNullOrEmpty(data))
                    {
                        if (!Empty)
                            erro = false;
                    }
                    else
                    {
                        foreach (char valid in data.ToCharArray())
                        {
                            if (!char.IsDigit(valid))
                                erro = false;
                        }

                        if (data.Length != _taf)
                            erro = false;
                    }

                    if (!erro)
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "TAF", string.Format(ChainsConstants.msgTAFNroRegEstadual, "TAF", _taf, data), ""));

                    #endregion
                }   

                // Runs whether or not an error was recorded.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Reading line[0] on an empty list, or a later link, raises
                // ArgumentOutOfRangeException. With Empty set the chain continues; otherwise a
                // missing-field error is recorded and no further link runs.
                if (!Empty)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), e.Message));
                else
                    ExecuteNextChain(line, command);
            }
            catch (Exception e)
            {
                // Any other exception is recorded as an unidentified problem and also stops the
                // chain for this line.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), e.Message));
            }
        }
    }
}
