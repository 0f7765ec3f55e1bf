using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class EnviCTeHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        private static readonly int _version = 1;
        #endregion
        public EnviCTeHeaderCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            
            // A line with no column 1 is treated as having an empty version.
            var versionField = campos.Length > _version ? campos[_version] : "";
            var version = versionField;
            // The automatic version applies only when InsertAutomaticFields is on and the column
            // is empty or missing; a value in the column takes precedence.
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(versionField))
            {
                version = Engine.Parans.AutomaticVersion;
                version = version.Replace(".", "");
            }
            else 
            {
                version = versionField.Replace(".", "");
            }

            try
            {
                // "4.00" becomes "400" and sets Engine.Version to 400. A non-numeric or empty
                // version throws here, before anything is appended, so no enviCTe tag is written
                // and Engine.Version keeps its previous value.
                Engine.Version = Convert.ToInt32(version.ToString());
                
                sb.Append("<enviCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(versionField))
                {
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else 
                {
                    sb.Append("versao=\"").Append(versionField).Append("\">");
                }
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(0, CTeIdLote, "<enviCTe>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(0, CTeIdLote, "<enviCTe>", "", "Problema não identificado", e.Message));
            }
        }
        #endregion
    }
}
