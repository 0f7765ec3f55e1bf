/*
 * Describes one Cold migration job: source and destination tables, the source, destination and
 * event column lists, the document type, and flags for columns the job added itself. CompileInfo
 * must run after the column lists are filled. It infers Type from marker columns in SourceFields,
 * then edits SourceFields so it carries the columns the destination needs, and adds LEGADO to both
 * source and event lists. Each Add* flag records that CompileInfo appended that column rather than
 * finding it already there, and NeedParseXml reports whether any flag is set.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Cold.MigrateColdData
{
    public class MigrateConfigVO
    {
        public string SourceTable { get; set; }
        public string DestTable { get; set; }

        /// <summary>
        /// Column names are matched by exact, case-sensitive List.Contains in CompileInfo.
        /// </summary>
        public List<System.String> SourceFields { get; set; }
        public List<System.String> DestFields { get; set; }
        public List<System.String> EventsFields { get; set; }

        public MigrateDocumentType Type { get; set; }

        public bool AddTranspIE { get; set; }
        public bool AddDestCPF { get; set; }
        public bool AddEmitXnome { get; set; }
        public bool AddIdeNatOp { get; set; }
        public bool AddDestXnome { get; set; }
        public bool AddDestCnpj { get; set; }
        public bool AddTotalIcmstotIpi { get; set; }
        public bool AddTotalIcmstotPis { get; set; }
        public bool AddTotalIcmstotCofins { get; set; }
        public bool AddTotalIcmstotVnf { get; set; }
        public bool AddTotalIssqnTotVbc { get; set; }
        public bool AddCompraXPed { get; set; }
        /// <summary>
        /// True when any of the twelve Add* flags is set; it is recomputed on each read, so setting
        /// a flag later changes it.
        /// </summary>
        public bool NeedParseXml
        {
            get { return AddTranspIE || AddDestCPF || AddEmitXnome || AddIdeNatOp || AddDestXnome || AddDestCnpj || AddTotalIcmstotIpi || AddTotalIcmstotPis || AddTotalIcmstotCofins || AddTotalIcmstotVnf || AddTotalIssqnTotVbc || AddCompraXPed; }
        }

        public bool Compact { get; set; }

        /// <summary>
        /// The three lists start empty, so CompileInfo can run even if a caller never assigns them.
        /// </summary>
        public MigrateConfigVO()
        {
            SourceFields = new List<System.String>();
            DestFields = new List<System.String>();
            EventsFields = new List<System.String>();
        }

        /// <summary>
        /// Type comes from the first marker found: STATUSNFE means NFe, otherwise STATUS_MDFE means
        /// MDFe, and anything else, including an empty list, is CTe. VPREST_VTPREST is added only
        /// for CTe when the destination wants it, is removed for any type when it does not, and has
        /// no flag. A second call finds the added columns present, adds nothing and leaves earlier
        /// flags true.
        /// </summary>
        public void CompileInfo()
        {
            //Verificando o tipo
            if (SourceFields.Contains("STATUSNFE"))
                Type = MigrateDocumentType.NFe;
            else if (SourceFields.Contains("STATUS_MDFE"))
                Type = MigrateDocumentType.MDFe;
            else
                Type = MigrateDocumentType.CTe;


            //Adiciona o TRANSP_IE apenas para nfe
            if (Type == MigrateDocumentType.NFe)
            {
                // TRANSP_IE is appended only for NFe, and AddTranspIE is set only when the column
                // was absent, so a source that already lists it leaves the flag false.
                if (!SourceFields.Contains("TRANSP_IE"))
                {
                    SourceFields.Add("TRANSP_IE");
                    AddTranspIE = true;
                }
            }

            //Adiciona o DEST_CPF A todos os documentos que não Mdfe
            if (!SourceFields.Contains("DEST_CPF") && Type != MigrateDocumentType.MDFe)
            {
                // DEST_CPF is appended for NFe and CTe but never for MDFe, following the same flag
                // rule.
                SourceFields.Add("DEST_CPF");
                AddDestCPF = true;
            }

            //Adicionar o campo LEGADO
            if (!SourceFields.Contains("LEGADO"))
                SourceFields.Add("LEGADO");

            //Adicionando os campos que está como destino
            if (DestFields.Contains("VPREST_VTPREST") && !SourceFields.Contains("VPREST_VTPREST") && Type == MigrateDocumentType.CTe)
                SourceFields.Add("VPREST_VTPREST");
            else if (!DestFields.Contains("VPREST_VTPREST") && SourceFields.Contains("VPREST_VTPREST"))
                SourceFields.Remove("VPREST_VTPREST");

            // For NFe, each of the eight optional columns below is kept in step with DestFields:
            // added and flagged when the destination has it and the source lacks it, removed when
            // the destination lacks it. Example: DestFields with EMIT_XNOME and SourceFields
            // without it adds EMIT_XNOME and sets AddEmitXnome, while the reverse case removes it
            // without touching the flag.
            var isNF = Type == MigrateDocumentType.NFe;
            if (isNF)
            {
                if (DestFields.Contains("EMIT_XNOME") && !SourceFields.Contains("EMIT_XNOME"))
                {
                    SourceFields.Add("EMIT_XNOME");
                    AddEmitXnome = true;
                }
                else if (!DestFields.Contains("EMIT_XNOME") && SourceFields.Contains("EMIT_XNOME"))
                    SourceFields.Remove("EMIT_XNOME");

                if (DestFields.Contains("IDE_NATOP") && !SourceFields.Contains("IDE_NATOP"))
                {
                    SourceFields.Add("IDE_NATOP");
                    AddIdeNatOp = true;
                }
                else if (!DestFields.Contains("IDE_NATOP") && SourceFields.Contains("IDE_NATOP"))
                    SourceFields.Remove("IDE_NATOP");

                if (DestFields.Contains("DEST_XNOME") && !SourceFields.Contains("DEST_XNOME"))
                {
                    SourceFields.Add("DEST_XNOME");
                    AddDestXnome = true;
                }
                else if (!DestFields.Contains("DEST_XNOME") && SourceFields.Contains("DEST_XNOME"))
                    SourceFields.Remove("DEST_XNOME");

                if (DestFields.Contains("DEST_CNPJ") && !SourceFields.Contains("DEST_CNPJ"))
                {
                    SourceFields.Add("DEST_CNPJ");
                    AddDestCnpj = true;
                }
                else if (!DestFields.Contains("DEST_CNPJ") && SourceFields.Contains("DEST_CNPJ"))
                    SourceFields.Remove("DEST_CNPJ");

                if (DestFields.Contains("TOTAL_ICMSTOT_IPI") && !SourceFields.Contains("TOTAL_ICMSTOT_IPI"))
                {
                    SourceFields.Add("TOTAL_ICMSTOT_IPI");
                    AddTotalIcmstotIpi = true;
                }
                else if (!DestFields.Contains("TOTAL_ICMSTOT_IPI") && SourceFields.Contains("TOTAL_ICMSTOT_IPI"))
                    SourceFields.Remove("TOTAL_ICMSTOT_IPI");

                if (DestFields.Contains("TOTAL_ICMSTOT_PIS") && !SourceFields.Contains("TOTAL_ICMSTOT_PIS"))
                {
                    SourceFields.Add("TOTAL_ICMSTOT_PIS");
                    AddTotalIcmstotPis = true;
                }
                else if (!DestFields.Contains("TOTAL_ICMSTOT_PIS") && SourceFields.Contains("TOTAL_ICMSTOT_PIS"))
                    SourceFields.Remove("TOTAL_ICMSTOT_PIS");

                if (DestFields.Contains("TOTAL_ICMSTOT_COFINS") && !SourceFields.Contains("TOTAL_ICMSTOT_COFINS"))
                {
                    SourceFields.Add("TOTAL_ICMSTOT_COFINS");
                    AddTotalIcmstotCofins = true;
                }
                else if (!DestFields.Contains("TOTAL_ICMSTOT_COFINS") && SourceFields.Contains("TOTAL_ICMSTOT_COFINS"))
                    SourceFields.Remove("TOTAL_ICMSTOT_COFINS");

                if (DestFields.Contains("TOTAL_ICMSTOT_VNF") && !SourceFields.Contains("TOTAL_ICMSTOT_VNF"))
                {
                    SourceFields.Add("TOTAL_ICMSTOT_VNF");
                    AddTotalIcmstotVnf = true;
                }
                else if (!DestFields.Contains("TOTAL_ICMSTOT_VNF") && SourceFields.Contains("TOTAL_ICMSTOT_VNF"))
                    SourceFields.Remove("TOTAL_ICMSTOT_VNF");

                if (DestFields.Contains("TOTAL_ISSQNTOT_VBC") && !SourceFields.Contains("TOTAL_ISSQNTOT_VBC"))
                {
                    SourceFields.Add("TOTAL_ISSQNTOT_VBC");
                    AddTotalIssqnTotVbc = true;
                }
                else if (!DestFields.Contains("TOTAL_ISSQNTOT_VBC") && SourceFields.Contains("TOTAL_ISSQNTOT_VBC"))
                    SourceFields.Remove("TOTAL_ISSQNTOT_VBC");

                if (DestFields.Contains("COMPRA_XPED") && !SourceFields.Contains("COMPRA_XPED"))
                {
                    // Flags are only ever set to true in CompileInfo; nothing here clears one.
                    SourceFields.Add("COMPRA_XPED");
                    AddCompraXPed = true;
                }
                else if (!DestFields.Contains("COMPRA_XPED") && SourceFields.Contains("COMPRA_XPED"))
                    SourceFields.Remove("COMPRA_XPED");
            }

            //Adicionar o campo LEGADO
            if (!EventsFields.Contains("LEGADO"))
                EventsFields.Add("LEGADO");
        }
    }
}
