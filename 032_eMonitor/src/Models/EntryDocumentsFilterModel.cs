/*
 * Search filter for received documents: job type and job, status, date range, numbering, CNPJ
 * fields, value range, order number, key list, operation type and receiving channel. Both
 * constructors build TypeJobs, and the second also stores a caller-supplied JobList. The
 * StatusList, DocumentRecivedList and OperationTypeList properties rebuild their fixed option
 * lists on every read, through the private builders and GetDocumentStatus. Validation comes from
 * DataAnnotations attributes plus a Foolproof rule that keeps StartDate from falling after
 * EndDate.
 */
using eMonitor.App_GlobalResources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Foolproof;

namespace eMonitor.Models
{
    public class EntryDocumentsFilterModel
    {

        /// <summary>
        /// MVC model binding needs this parameterless form. It leaves JobList null and only builds
        /// TypeJobs.
        /// </summary>
        public EntryDocumentsFilterModel(){ 
            InicializeTypeJobs();
        }

        /// <summary>
        /// Keeps the given job list as is and then builds TypeJobs.
        /// </summary>
        public EntryDocumentsFilterModel(SelectList jobList)
        {
            this.JobList = jobList;
            InicializeTypeJobs();

        }

        [Display(Name = "DocumentsFilterJobType", ResourceType = typeof(Language))]
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "DocumentsFilterModelJobTypeRequired", ErrorMessageResourceType = typeof(Language))]
        public int JobType { get; set; }

        public SelectList TypeJobs { get; set; }

        [Display(Name = "DocumentsFilterJobId", ResourceType = typeof(Language))]
        [Required]
        public int JobId { get; set; }

        public SelectList JobList { get; set; }

        [Display(Name = "ComplexDocumentsFilterStatusId", ResourceType = typeof(Language))]
        [Required]
        public int StatusId { get; set; }

        /// <summary>
        /// Computed on every get, so it is never null and cannot be bound from a post. Two reads
        /// produce two separate SelectList instances.
        /// </summary>
        public SelectList StatusList
        {
            get
            {
                return GetDocumentStatus();
            }
        }

        [Display(Name = "ComplexDocumentsFilterOnlyCurrentStatus", ResourceType = typeof(Language))]
        public bool OnlyCurrentStatus { get; set; }
        
        /// <summary>
        /// Foolproof compares this value with EndDate. A start one day after the end fails with the
        /// resource message, and equal dates pass.
        /// </summary>
        [Display(Name = "DocumentsFilterStartDate", ResourceType = typeof(Language))]
        [LessThanOrEqualTo("EndDate", ErrorMessageResourceName = "DocumentsFilterStartDateGreater", ErrorMessageResourceType = typeof(Language))]
        public DateTime StartDate { get; set; }
        
        [Display(Name = "DocumentsFilterEndDate", ResourceType = typeof(Language))]
        public DateTime EndDate { get; set; }

        [Display(Name = "ComplexDocumentsFilterUseEmissionDate", ResourceType = typeof(Language))]
        public bool UseEmissionDate { get; set; }
        
        [Display(Name = "ComplexDocumentsFilterDocumentNumber", ResourceType = typeof(Language))]
        public string DocumentNumber { get; set; }

        [Display(Name = "ComplexDocumentsFilterSerie", ResourceType = typeof(Language))]
        public string Serie { get; set; }

        [Display(Name = "EntryDocumentsModelCNPJ", ResourceType = typeof(Language))]
        public string CNPJEmit { get; set; }

        [Display(Name = "EntryDocumentsModelCNPJDest", ResourceType = typeof(Language))]
        public string CNPJDest { get; set; }

        [Display(Name = "EntryDocumentsModelCNPJTomador", ResourceType = typeof(Language))]
        public string CNPJToma { get; set; }

        [Display(Name = "ComplexDocumentsFilterUseDateFilter", ResourceType = typeof(Language))]
        public bool UseDateFilter { get; set; }

        public bool SearchButton { get; set; }
        
        [Display(Name = "Documento recebido por")]
        [Required]
        public int DocumentReceivedId { get; set; }
        
        /// <summary>
        /// Rebuilt on each read from GetDocumentRecivedList. Like StatusList, it is read-only and
        /// not bound from a post.
        /// </summary>
        public SelectList DocumentRecivedList
        {
            get
            {
                return GetDocumentRecivedList();
            }
        }

        [Display(Name = "Chave do documento")]
        public string DocKey { get; set; }
        
        [Display(Name = "Valor Inicial")]
        public string StartingValue { get; set; }

        [Display(Name = "Valor Final")]
        public string EndingValue { get; set; }

        [Display(Name = "Pedido de Compra")]
        public string XPed { get; set; }

        [Display(Name = "Razão Social do Destinatário")]
        public string DestName { get; set; }

        [Display(Name = "Tipo de Operação")]
        [Required]
        public int OperationType { get; set; }
        /// <summary>
        /// Rebuilt on each read from GetOperationTypeList.
        /// </summary>
        public SelectList OperationTypeList
        {
            get
            {
                return GetOperationTypeList();
            }
        }

        [Display(Name = "Lista de Chaves")]
        public string ListKey { get; set; }

        private SelectList GetDocumentRecivedList()
        {
            var ListaDocRecebida = new[]
            {
                new {Text = "Todos", Order = -1, Value = 0},
                new {Text = "Outros", Order = 1, Value = 2},
                new {Text = "E-mail", Order = 0, Value = 3},
                new {Text = "Sefaz", Order = 2, Value = 4},
            }.ToList();
            var ListaDocRecebidaOrdenada = from x in ListaDocRecebida orderby x.Order, x.Text select x;

            return new SelectList(ListaDocRecebidaOrdenada, "Value", "Text", new { Text = "Todos", Order = -1, Value = 0 });
        }
        private SelectList GetOperationTypeList()
        {
            var ListaTipoDocumento = new[]
            {
                new {Text = "Todos", Order = -1, Value = 0},
                new {Text = "Entrada", Order = 0, Value = 1},
                new {Text = "Saída", Order = 1, Value = 2},
            }.ToList();
            var ListaTipoDocumentoOrdenada = from x in ListaTipoDocumento orderby x.Order, x.Text select x;

            return new SelectList(ListaTipoDocumentoOrdenada, "Value", "Text", new { Text = "Todos", Order = -1, Value = 0 });
        }
        /// <summary>
        /// Public, unlike the other builders, and unsorted: entries appear as declared, with
        /// Manifestação Rejeitada last. The all-statuses entry uses Id 21 rather than 0, so a
        /// StatusId of 0 matches none of these options.
        /// </summary>
        public SelectList GetDocumentStatus()
        {
            var result = new List<DocumentStatusModel>();
            result.AddRange(new[]{
               new DocumentStatusModel{ Id = 21, Description = "Todos" },
               new DocumentStatusModel{ Id = 48, Description = "Aguardando Cancelamento" },
               new DocumentStatusModel{ Id = 46, Description = "Aguardando Confirmação" },
               new DocumentStatusModel{ Id = 133, Description = "APP - Sucesso" },
               new DocumentStatusModel{ Id = 134, Description = "APP - Falha" },
               new DocumentStatusModel{ Id = 135, Description = "APP - Pendente" },
               new DocumentStatusModel{ Id = 42, Description = "Autorizado" },
               new DocumentStatusModel{ Id = 92, Description = "Autorizado fora do prazo" },
               new DocumentStatusModel{ Id = 131, Description = "Averbação para Exportação" },
               new DocumentStatusModel{ Id = 43, Description = "Cancelado" },
               new DocumentStatusModel{ Id = 93, Description = "Cancelado fora do prazo" },
               new DocumentStatusModel{ Id = 203, Description = "Cancelado Serviço em Desacordo" },
               new DocumentStatusModel{ Id = 80, Description = "Ciência da operação" },
               new DocumentStatusModel{ Id = 79, Description = "Confirmação da operação" },
               new DocumentStatusModel{ Id = 171, Description = "Confirmação do Serviço de Transporte" },
               new DocumentStatusModel{ Id = 47, Description = "Confirmação Rejeitada" },
               new DocumentStatusModel{ Id = 3, Description = "Denegado" },
               new DocumentStatusModel{ Id = 82, Description = "Desconhecimento da operação" },
               new DocumentStatusModel{ Id = 112, Description = "DF-e de transportador" },
               new DocumentStatusModel{ Id = 113, Description = "DF-e de terceiro" },
               new DocumentStatusModel{ Id = 51, Description = "Em Processamento" },
               new DocumentStatusModel{ Id = 99, Description = "Encerrado" },
               new DocumentStatusModel{ Id = 74, Description = "Evento processado" },
               new DocumentStatusModel{ Id = 44, Description = "Falha" },
               new DocumentStatusModel{ Id = 45, Description = "Ignorado" },
               new DocumentStatusModel{ Id = 107, Description = "Inconsistência fiscal Auditor NF-e" },
               new DocumentStatusModel{ Id = 52, Description = "Inserido no Cold" },
               new DocumentStatusModel{ Id = 155, Description = "Internalização do SUFRAMA" },
               new DocumentStatusModel{ Id = 81, Description = "Operação não realizada" },
               new DocumentStatusModel{ Id = 83, Description = "Sem eventos" },
               new DocumentStatusModel{ Id = 84, Description = "Sem eventos de manifestação do destinatário" },
               new DocumentStatusModel{ Id = 50, Description = "Sefaz Ignorada" },
               new DocumentStatusModel{ Id = 122, Description = "Serviço em Desacordo" },
               new DocumentStatusModel{ Id = 156, Description = "Vistoria do SUFRAMA" },
               new DocumentStatusModel{ Id = 206, Description = "Manifestação Rejeitada" },
            });
            return new SelectList(result, "Id", "Description");
        }

        private void InicializeTypeJobs()
        {

            var TypesJobs = new[]
            {
                new {Text = "Todos", Order = -1, Value = 0},
                new {Text = "Entry CTe", Order = 11, Value = 1},
                new {Text = "Entry CTe OS", Order = 12, Value = 1},
                new {Text = "Entry MDFe", Order = 9, Value = 1},
                new {Text = "Entry NFe", Order = 10, Value = 1},
            }.ToList();


            TypeJobs = new SelectList(from x in TypesJobs orderby x.Order, x.Text select x, "Value", "Text", new { Text = "Todos", Order = -1, Value = 0 });
        }
    }
}
