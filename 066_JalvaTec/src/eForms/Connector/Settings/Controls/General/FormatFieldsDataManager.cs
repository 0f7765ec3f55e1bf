/*
 * Manages the tab for field-formatting definitions. It creates the FormatFieldsControl that lists
 * the definitions and turns the tab's add, edit, remove and duplicate actions into calls on
 * IFormatFieldsService. Each action reads the type or definition selected in the control and opens
 * a modal FormatFieldsDialog on it. When the dialog returns OK, the action writes through the
 * service and refreshes the control's grids. New definitions are prefilled by
 * BuildFormatFieldsDefault with a fixed list of fields for NFe, CTe, MDFe or CTeOS. The _control
 * field is set only by GetControl, so GetControl must run before any of the data actions; the
 * remaining members return fixed text or default objects, or do nothing.
 */
using System;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.Services.Business.FormatFields;
using JalvaTec.Services.Business;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// ITabDataManager implementation for the formatting tab. It keeps no data of its own: every
    /// definition is read from the control's selection or built fresh, and every change goes
    /// straight to the service.
    /// </summary>
    public class FormatFieldsDataManager : ITabDataManager
    {
        /// <summary>
        /// Null until GetControl assigns it. AddData, RemoveData, EditData and DuplicateData all
        /// dereference it, so calling any of them first throws NullReferenceException.
        /// </summary>
        private FormatFieldsControl _control;

        /// <summary>
        /// Resolved by a field initializer, so this runs while the manager is being constructed.
        /// ConnectorMain.Instance and its Factory must already exist by then. The explicit cast
        /// throws InvalidCastException if the factory returns an object that does not implement
        /// IFormatFieldsService; a null result passes through the cast as null.
        /// </summary>
        private IFormatFieldsService _service = (IFormatFieldsService)ConnectorMain.Instance.Factory.GetService(ServiceConst.FormatFields);
      
        /// <summary>
        /// Adiciona dados na tela 
        /// </summary>
        public void AddData()
        {
            // The type chosen in the control decides which default field list is built below.
            FormatFieldsTypeEnum type = _control.TypeSelected();
            // Passing true asks for the default entries. A type outside NFe, CTe, MDFe and CTeOS
            // still gets an object with its Type set, but no entries are added to it.
            FormatFields formatFieldsDefault = BuildFormatFieldsDefault(type, true);
            FormatFieldsDialog dialog = new FormatFieldsDialog();
            // The dialog opens on the prebuilt defaults, so the user edits a filled list instead
            // of entering every field by hand.
            dialog.FormatFieldsCollection = formatFieldsDefault;
            // Shown without an owner. Only OK persists anything; on any other result the freshly
            // built object is simply dropped, with no insert and no refresh.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Inserts whatever the dialog exposes after it closes, not the local
                // formatFieldsDefault, so the dialog's final collection is what gets stored.
                _service.InsertFormatFields(dialog.FormatFieldsCollection);
                // The refresh follows the insert so the grid shows the new definition; a cancelled
                // dialog skips both.
                _control.RefreshGrids();
            }
        }

        /// <summary>
        /// Returns a new FormatFields on every call, so edits made in one dialog never carry over
        /// into the next default set. Type is always assigned, and entries are added only when
        /// loadDefaultFields is true. For example, MDFe yields exactly three entries (vCarga,
        /// qCarga, vNF), while NFe yields 63, starting with vBC and ending with vICMSRet.
        /// </summary>
        private FormatFields BuildFormatFieldsDefault(FormatFieldsTypeEnum type, bool loadDefaultFields)
        {
            FormatFields formatFields = new FormatFields();
            formatFields.Type = type;

            // With false, the method adds no entries and returns the object with only Type set.
            if (loadDefaultFields)
            {
                // The NFe list holds 63 entries, added in the order written here.
                if (type == FormatFieldsTypeEnum.NFe) //NFE
                {
                    // Each entry passes a field name, a description, an integer and two booleans.
                    // Most entries in every branch use 2 and true, true, so any entry that differs
                    // is deliberate data and should be kept as is when entries are moved or
                    // copied.
                    formatFields.ListFormatField.Add(new FormatField("vBC", "Valor da Base de Cálculo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMS", "Valor do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMS", "Alíquota do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSST", "Valor do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSST", "Alíquota do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCST", "Valor da BC do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pMVAST", "Percentual da margem de valor adicionado ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pRedBC", "Percentual de redução da BC", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vST", "Valor total do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pRedBCST", "Percentual de redução da BC ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vProd", "Valor dos produtos e serviços", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFrete", "Valor total do frete", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vSeg", "Valor total do seguro", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDesc", "Valor do desconto", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vOutro", "Outras despesas acessórias", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vNF", "Valor total da NF-e", 2, true, true));
                    // pesoB and pesoL pass 3 where most entries pass 2, and qTrib and vUnCom pass
                    // 4.
                    formatFields.ListFormatField.Add(new FormatField("pesoB", "Peso bruto", 3, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pesoL", "Peso líquido", 3, true, true));
                    formatFields.ListFormatField.Add(new FormatField("qTrib", "Quantidade tributável", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vUnCom", "Valor unitário de comercialização", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIPI", "Valor do IPI", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pIPI", "Alíquota do IPI", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vServ", "Valor do serviço", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vISS", "Valor total do ISS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDup", "Valor da duplicata", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vPMC", "Preço máximo ao consumidor", 2, true, true));
                    // qLote and qCom are the only NFe entries with both booleans false. qCom also
                    // passes -1, a value shared by cClassTrib, CRT and IM, which nonetheless keep
                    // both booleans true.
                    formatFields.ListFormatField.Add(new FormatField("qLote", "Quantidade de produtos no lote", 4, false, false));
                    formatFields.ListFormatField.Add(new FormatField("qCom", "Quantidade comercial  do produto", -1, false, false));
                    formatFields.ListFormatField.Add(new FormatField("vUnTrib", "Valor unitário de tributação do produto", 2, true, true));
                    // pBCOp passes 4, unlike the neighbouring percentage entries that pass 2.
                    formatFields.ListFormatField.Add(new FormatField("pBCOp", "Percentual para determinação do valor da Base de Cálculo da operação própria", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vPIS", "Valor do PIS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCOFINS", "Valor do COFINS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCBS", "Valor da CBS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIBSUF", "Valor do IBS UF", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIBSMun", "Valor do IBS Município", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIS", "Valor do Imposto Seletivo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIBSMono", "Valor do IBS Monofásico", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCBSMono", "Valor da CBS Monofásica", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIBSMonoReten", "Valor do IBS Monofásico por Retenção", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCBSMonoReten", "Valor da CBS Monofásica por Retenção", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("cClassTrib", "Classificação Tributária do IBS/CBS", -1, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pIBSUF", "Alíquota IBS UF", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pAliqEfet", "Alíquota efetiva IBS UF ou IBS Município ou CBS, conforme o grupo informado", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pIBSMun", "Alíquota IBS Município", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pCBS", "Alíquota CBS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCIS", "Base de Cálculo do Imposto Seletivo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pIS", "Alíquota do Imposto Seletivo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("CRT", "Código do Regime Tributário", -1, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFCPST", "Valor do FCP retido por ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSUFDest", "Valor do DIFAL na UF de destino", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFCPUFDest", "Valor do FCP na UF de destino", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("qBCMono", "Base de Cálculo em quantidade do ICMS monofásico", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSMono", "Valor do ICMS monofásico", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("qBCMonoReten", "Base de Cálculo em quantidade do ICMS monofásico por retenção", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSMonoReten", "Valor do ICMS monofásico por retenção", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("IM", "Inscrição Municipal", -1, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vNFTot", "Valor Total da NF considerando os impostos por fora IBS, CBS e IS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vOrig", "Valor original da fatura", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vLiq", "Valor líquido da fatura", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFCP", "Valor do FCP", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCRet", "BC da Retenção do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSRet", "Alíquota da Retenção", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSRet", "Valor do ICMS Retido", 2, true, true));
                }
                else if (type == FormatFieldsTypeEnum.CTe) //CTE
                {
                    // The CTe list holds 19 entries. Names such as vBC, vICMS, pICMS and vFrete
                    // also appear in the NFe branch, but they are separate entries in a separate
                    // object, so editing one branch never changes the other.
                    formatFields.ListFormatField.Add(new FormatField("vMerc", "Valor da mercadoria", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vComp", "Valor do componente", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vTPrest", "Valor total da prestação de serviço", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vRec", "Valor a receber", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBC", "Valor da BC do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMS", "Valor do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vTValePed", "Valor total dos vales pedágio", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vUnit", "Valor unitário do veículo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFrete", "Valor do frete", 2, true, true));
                    // The dotted prefixes keep the two vTar entries distinct within one list, and
                    // they pass different integers (6 here, 2 for tarifa.vTar). infCarga.vCarga
                    // and seg.vCarga are separated the same way.
                    formatFields.ListFormatField.Add(new FormatField("duto.vTar", "Valor da tarifa - modal dutoviário", 6, true, true));
                    formatFields.ListFormatField.Add(new FormatField("tarifa.vTar", "Valor da tarifa - modal aéreo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMS", "Alíquota do ICMS", 2, true, true));
                    // qCarga passes 4 here and again in the MDFe and CTeOS branches.
                    formatFields.ListFormatField.Add(new FormatField("qCarga", "Quantidade da carga", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("infCarga.vCarga", "Valor da carga", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCOutraUF", "Valor da BC do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCSTRet", "Valor da BC do ICMS ST retido", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSOutraUF", "Valor do ICMS devido outra UF", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSSTRet", "Valor do ICMS ST retido", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("seg.vCarga", "Valor da carga para efeito de averbação", 2, true, true));
                }
                else if (type == FormatFieldsTypeEnum.MDFe) //MDF
                {
                    // The MDFe list holds only these three entries.
                    formatFields.ListFormatField.Add(new FormatField("vCarga", "Valor total da carga", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("qCarga", "Peso bruto total da carga", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vNF", "Valor total da NF", 2, true, true));
                }
                else if (type == FormatFieldsTypeEnum.CTeOS) //Fatura
                {
                    // The CTeOS branch holds 47 entries, the longest list after NFe. Apart from
                    // qCarga, every entry passes 2 and true, true.
                    formatFields.ListFormatField.Add(new FormatField("vTPrest", "Valor total da prestação de serviço", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vRec", "Valor a receber", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vComp", "Valor do componente", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vTotTrib", "Valor Total dos Tributos", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCUFFim", "Valor da BC do ICMS na UF de término da prestação do serviço de transporte", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pFCPUFFim", "Percentual do ICMS relativo ao Fundo de Combate à pobreza (FCP) na UF de término da prestação do serviço de transporte", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSUFFim", "Alíquota interna da UF de término da prestação do serviço de transporte", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSInter", "Alíquota interestadual das UF envolvidas", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSInterPart", "Percentual provisório de partilha entre os estados", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFCPUFFim", "Valor do ICMS relativo ao Fundo de Combate á Pobreza (FCP) da UF de término da prestação", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSUFFim", "Valor do ICMS de partilha para a UF de término da prestação do serviço de transporte", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSUFIni", "Valor do ICMS de partilha para a UF de término da prestação do serviço de transporte", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCarga", "Valor total da carga", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("qCarga", "Quantidade da carga", 4, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCargaAverb", "Valor da Carga para efeito de averbação", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBC", "Valor da Base de Cálculo do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMS", "Valor Total do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCST", "Valor da Base de Cálculo do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vST", "Valor Total do ICMS ST", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vProd", "Valor Total dos Produtos", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vNF", "Valor Total da NF", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("nPeso", "Peso total em Kg", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDocFisc", "Valor do documento", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vUnit", "Valor unitário do veículo", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vFrete", "Valor do frete", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vOrig", "Valor original da fatura", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDesc", "Valor do desconto da fatura", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vLiq", "Valor líquido da fatura", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDup", "Valor da duplicata", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vPIS", "Valor do PIS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCOFINS", "Valor COFINS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vIR", "Valor de Imposto de Renda", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vINSS", "Valor do INSS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCSLL", "Valor do CSLL", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vDoc", "Valor Transportado", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("valor", "Valor do documento fiscal", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCSTRet", "Valor da BC do ICMS ST retido", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSSTRet", "Valor do ICMS ST retido", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSSTRet", "Alíquota do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pRedBC", "Percentual de redução da BC", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMS", "Alíquota do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vCred", "Valor do Crédito Outorgado/Presumido", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pRedBCOutraUF", "Percentual de redução da BC", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vBCOutraUF", "Valor da BC do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("pICMSOutraUF", "Alíquota do ICMS", 2, true, true));
                    formatFields.ListFormatField.Add(new FormatField("vICMSOutraUF", "Valor do ICMS devido outra UF", 2, true, true));
                    // Last CTeOS entry; after it control drops to the shared return.
                    formatFields.ListFormatField.Add(new FormatField("qtdRat", "Quantidade rateada (Peso,Volume)", 2, true, true));
                }
            }
            // Reached for every type. When no branch matched or loadDefaultFields was false, the
            // object returns without entries added here.
            return formatFields;
        }

        /// <summary>
        /// Remove data
        /// </summary>
        public void RemoveData()
        {
            // The selection comes from the control and is null when no row is selected.
            FormatFields formatFieldsSelected = _control.SelectedFormatFieldsCollection();

            // The null check comes before any confirmation or service call. An empty selection
            // shows an error and leaves without touching the service or the grid.
            if (formatFieldsSelected == null)
            {
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
                return;
            }

            // The definition's Name is appended to the confirmation text. Only Yes continues; any
            // other answer leaves the data and the grid unchanged.
            if (Utility.ShowQuestion("Deseja remover esta definição de formatação de campos: " + formatFieldsSelected.Name) == DialogResult.Yes)
            {
                try
                {
                    // Removal is keyed on Id alone; the rest of the selected object is not sent.
                    _service.RemoveFormatFields(formatFieldsSelected.Id);
                    // Sits inside the try after the removal, so the grid is refreshed only when
                    // RemoveFormatFields returns normally.
                    _control.RefreshGrids();
                }
                catch (eForms.VO.BusinessException ex)
                {
                    // Only eForms.VO.BusinessException is caught. Its message is shown and the
                    // grid is not refreshed. Any other exception escapes to the caller.
                    Utility.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Edita dados na tela
        /// </summary>
        public void EditData()
        {
            // Uses the same selection source as RemoveData and DuplicateData.
            FormatFields formatFieldsSelected = _control.SelectedFormatFieldsCollection();

            if (formatFieldsSelected == null)
            {
                // Same early exit as RemoveData: an error message and no dialog.
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a edição");
                return;
            }

            // The dialog receives the selected instance itself; no copy is made here. Like
            // AddData, it is shown without an owner.
            FormatFieldsDialog dialog = new FormatFieldsDialog();
            dialog.FormatFieldsCollection = formatFieldsSelected;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Persists formatFieldsSelected, the instance handed to the dialog, instead of
                // reading dialog.FormatFieldsCollection back as AddData and DuplicateData do. A
                // result other than OK skips both the update and the refresh.
                _service.UpdateFormatFields(formatFieldsSelected);
                _control.RefreshGrids();
            }
        }

        /// <summary>
        /// Duplica dados na tela
        /// </summary>
        public void DuplicateData()
        {
            // The selected definition serves as the template for the copy.
            FormatFields formatFieldsSelected = _control.SelectedFormatFieldsCollection();

            if (formatFieldsSelected == null)
            {
                // An empty selection here raises a warning box through ShowMessageBox, not the
                // ShowError used by RemoveData and EditData.
                Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            FormatFieldsDialog dialog = new FormatFieldsDialog();
            // Id and Name are reset on the selected object itself, before ShowDialog and whatever
            // the dialog result, so the collection passed to InsertFormatFields carries neither
            // the original's key nor its name. For example, a definition with Id 7 reaches the
            // dialog with Id 0 and an empty Name.
            formatFieldsSelected.Id = 0;
            formatFieldsSelected.Name = string.Empty;

            dialog.FormatFieldsCollection = formatFieldsSelected;
            // Unlike AddData and EditData, this dialog is shown with _control as its owner.
            if (dialog.ShowDialog(_control) == DialogResult.OK)
            {
                // Inserted the same way as in AddData, from the dialog's collection after OK, then
                // the grid is refreshed.
                _service.InsertFormatFields(dialog.FormatFieldsCollection);
                _control.RefreshGrids();
            }
        }

        /// <summary>
        /// Does nothing for this tab.
        /// </summary>
        public void UpdateFormsData()
        { }

        /// <summary>
        /// Does nothing for this tab.
        /// </summary>
        public void SyncConnnectorInstances()
        { }

        /// <summary>
        /// Recupera a UserControl de formatação de campos
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // Both parameters are ignored. Each call creates a new control and replaces _control,
            // so the data actions always work on the most recently returned control.
            _control = new FormatFieldsControl();
            return _control;
        }

        /// <summary>
        /// Descrição (nome exibido na tabela)
        /// </summary>
        /// <returns></returns>
        public string Description()
        {
            // Fixed text used as this tab's display name.
            return "Definições de formatação de campos";
        }

        /// <summary>
        /// Recupera a tooltips de documentação CRUD
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            // A new object on each call, with one tooltip text for each of the four CRUD actions.
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova definição de formatação de campos",
                Edit = "Editar a definição de formatação de campos",
                Remove = "Remover a definição de formatação de campos",
                Duplicate = "Duplicar a definição de formatação de campos"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Returns a default-constructed ActionButtonEnabled, so the button states are whatever
            // its constructor sets.
            return new ActionButtonEnabled();
        }

        /// <summary>
        /// Does nothing for this tab.
        /// </summary>
        public void ConvertCTe()
        {
        }

        /// <summary>
        /// Does nothing for this tab.
        /// </summary>
        public void CreateEmissionPoint()
        {
        }
    }
}
