/*
 * Turns delimited text records into the tax (imp) block of a CTe-OS 3.00 XML document, appending
 * directly into a StringBuilder passed to each command's Execute. Each command holds one record in
 * Data and splits it with the base class's Separator. Commands that read fields map fixed
 * positions, starting at index 1, to XML elements, and index 0 is never read. The builder is the
 * only shared state, so the output is well-formed only when commands run in document order on the
 * same builder: the header opens imp and ICMS, an ICMS variant writes its group, and the footer
 * closes ICMS. Field problems caught inside try blocks are reported through Engine.CreateError
 * rather than rethrown, so conversion goes on after a bad record.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    /// <summary>
    /// Reads no data and writes only the opening imp and ICMS tags; ICMS stays open until the
    /// footer command appends its closing tag.
    /// </summary>
    public class CTeOSInfCTeImpHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<imp>");
            sb.Append("<ICMS>");
        }
    }

    /// <summary>
    /// Writes vTotTrib and infAdFisco as bare elements with no wrapper, taken from fields 1 and 2
    /// of the first line of Data.
    /// </summary>
    public class CTeOSInfCTeImpMiddleCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int vTotTrib = 1;
        private static readonly int infAdFisco = 2;

        public CTeOSInfCTeImpMiddleCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // Only the first line is used. If Data is empty, ReadLine returns null and Split
                // throws before the try, so that exception reaches the caller instead of Engine.
                string[] items = reader.ReadLine().Split(Separator);
                // Both values are optional, but their positions must exist: a line that splits
                // into two parts fails on index 2 after vTotTrib is already appended, and is
                // logged as Falta Campos.
                try
                {
                    AddOptionalTag("vTotTrib",  items[vTotTrib], sb);
                    AddOptionalTag("infAdFisco", items[infAdFisco], sb);
                }
                catch (System.IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpMiddle, "<imp>", "", "Falta Campos", ex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpMiddle, "<imp>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }

    public class CTeOSInfCTeImpICMS00Command : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pICMS = 3;
        private static readonly int vICMS = 4;

        public CTeOSInfCTeImpICMS00Command(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                // The opening tag is appended inside try and the closing tag in finally, so ICMS00
                // stays balanced even when a field is missing. Example: a record that splits into
                // four parts writes CST, vBC and pICMS, then items[4] throws; Engine gets a Falta
                // Campos error and </ICMS00> still follows.
                sb.Append("<ICMS00>");
                // AddTag receives the group constant and element label for a required value,
                // unlike AddOptionalTag, which gets neither.
                AddTag("CST", items[CST], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("vBC", items[vBC], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("pICMS", items[pICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("vICMS", items[vICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMS00>");
            }
        }
    }

    /// <summary>
    /// Uses the ICMS00 layout with pRedBC inserted at index 2, which shifts vBC, pICMS and vICMS
    /// one position right, so six parts are needed.
    /// </summary>
    public class CTeOSInfCTeImpICMS20Command : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;

        public CTeOSInfCTeImpICMS20Command(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string[] items;
                // The opening tag is written before the line is read and outside try. The closing
                // append runs after the try completes or a catch handles the error. An exception
                // from ReadLine or Split on empty Data leaves this open tag without its close.
                sb.Append("<ICMS20>");
                items = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", items[CST], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pRedBC", items[pRedBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vBC", items[vBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pICMS", items[pICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vICMS", items[vICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                }
                catch (System.IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Falta Campos", ex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</ICMS20>");
            }
        }
    }

    /// <summary>
    /// Needs only CST at index 1. A record of one part still produces an ICMS45 element with no CST
    /// plus a Falta Campos error, because the closing tag is in finally.
    /// </summary>
    public class CTeOSInfCTeImpICMS45Command : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;

        public CTeOSInfCTeImpICMS45Command(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                sb.Append("<ICMS45>");
                AddTag("CST", items[CST], sb, ConhecimentoImpICMS45, "<ICMS45>");
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMS45>");
            }
        }
    }

    /// <summary>
    /// All five federal values go through AddOptionalTag, but the record must still split into at
    /// least six parts. A shorter record stops at the first missing index, and the elements before
    /// it stay written inside infTribFed.
    /// </summary>
    public class CTeOSInfCTeimpInfTribFedCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int vPIS = 1;
        private static readonly int vCOFINS = 2;
        private static readonly int vIR = 3;
        private static readonly int vINSS = 4;
        private static readonly int vCSLL = 5;

        public CTeOSInfCTeimpInfTribFedCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                sb.Append("<infTribFed>");
                AddOptionalTag("vPIS", items[vPIS], sb);
                AddOptionalTag("vCOFINS", items[vCOFINS], sb);
                AddOptionalTag("vIR", items[vIR], sb);
                AddOptionalTag("vINSS", items[vINSS], sb);
                AddOptionalTag("vCSLL", items[vCSLL], sb);
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfTribFed, "<infTribFed>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfTribFed, "<infTribFed>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infTribFed>");
            }
        }
    }

    /// <summary>
    /// Mixes required and optional fields: CST, vBC, pICMS and vICMS go through AddTag with error
    /// context, while pRedBC and vCred go through AddOptionalTag. The order of the calls fixes the
    /// order of elements in the output.
    /// </summary>
    public class CTeOSInfCTeImpICMS90Command : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
        private static readonly int vCred = 6;

        public CTeOSInfCTeImpICMS90Command(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                sb.Append("<ICMS90>");
                AddTag("CST", items[CST], sb, ConhecimentoImpICMS90, "<ICMS90>");
                AddOptionalTag("pRedBC", items[pRedBC], sb);
                AddTag("vBC", items[vBC], sb, ConhecimentoImpICMS90, "<ICMS90>");
                AddTag("pICMS", items[pICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");
                AddTag("vICMS", items[vICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");
                // vCred sits at index 6, so seven parts are needed. Leaving off the last slot logs
                // Falta Campos for the whole record, even though every earlier element is already
                // written.
                AddOptionalTag("vCred", items[vCred], sb);
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMS90>");
            }
        }
    }

    /// <summary>
    /// Has the same shape as ICMS90 without vCred, using the OutraUF element names; only
    /// pRedBCOutraUF is optional.
    /// </summary>
    public class CTeOSInfCTeImpICMSOutraUFCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int pRedBCOutraUF = 2;
        private static readonly int vBCOutraUF = 3;
        private static readonly int pICMSOutraUF = 4;
        private static readonly int vICMSOutraUF = 5;

        public CTeOSInfCTeImpICMSOutraUFCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                sb.Append("<ICMSOutraUF>");
                AddTag("CST", items[CST], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddOptionalTag("pRedBCOutraUF", items[pRedBCOutraUF], sb);
                AddTag("vBCOutraUF", items[vBCOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddTag("pICMSOutraUF", items[pICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddTag("vICMSOutraUF", items[vICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSOutraUF>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSOutraUF>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMSOutraUF>");
            }
        }
    }

    /// <summary>
    /// Both CST and indSN are required, so the record needs three parts.
    /// </summary>
    public class CTeOSInfCTeImpICMSSNCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int indSN = 2;

        public CTeOSInfCTeImpICMSSNCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                sb.Append("<ICMSSN>");
                AddTag("CST", items[CST], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                AddTag("indSN", items[indSN], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSSN>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSSN>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMSSN>");
            }
        }
    }

    /// <summary>
    /// Closes the ICMS element opened by the header command. Run it after the variant command so
    /// that the variant stays nested inside ICMS.
    /// </summary>
    public class CTeOSInfCTeImpICMSFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMSFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS>");
        }
    }

    /// <summary>
    /// Reads eight positions, indices 1 through 8, so nine parts are needed; pICMSInterPart is the
    /// only optional one.
    /// </summary>
    public class CTeOSInfCTeImpICMSUFFimCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int vBCUFFim = 1;
        private static readonly int pFCPUFFim = 2;
        private static readonly int pICMSUFFim = 3;
        private static readonly int pICMSInter = 4;
        private static readonly int pICMSInterPart = 5;
        private static readonly int vFCPUFFim = 6;
        private static readonly int vICMSUFFim = 7;
        private static readonly int vICMSUFIni = 8;

        public CTeOSInfCTeImpICMSUFFimCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                // A failure at any index keeps the elements already written, and the finally
                // closes ICMSUFFim. Example: an eight-part record loses only vICMSUFIni and logs
                // Falta Campos.
                sb.Append("<ICMSUFFim>");
                AddTag("vBCUFFim", items[vBCUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pFCPUFFim", items[pFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pICMSUFFim", items[pICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pICMSInter", items[pICMSInter], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddOptionalTag("pICMSInterPart", items[pICMSInterPart], sb);
                AddTag("vFCPUFFim", items[vFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("vICMSUFFim", items[vICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("vICMSUFIni", items[vICMSUFIni], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSUFFim>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSUFFim>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</ICMSUFFim>");
            }
        }
    }
}
