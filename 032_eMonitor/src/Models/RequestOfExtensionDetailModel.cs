/*
 * Backs an event list for one DocumentId with a dropdown for filtering by event type. The
 * constructor starts EventList empty and builds FilterEventTypeList from four fixed types. Both
 * are therefore ready on every new instance, including one created by model binding, and a view
 * can enumerate them without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class RequestOfExtensionDetailModel
    {
        public int FilterEventTypeId { get; set; }
        public SelectList FilterEventTypeList { get; set; }
        public long DocumentId { get; set; }

        public List<EventListModel> EventList { get; set; }

        public RequestOfExtensionDetailModel()
        {
            EventList = new List<EventListModel>();

            InitializeFilterList();
        }

        private void InitializeFilterList()
        {   
            // The four items are sorted by Order and then by Text. The SelectList uses Value as
            // the option value and Text as the label. With orders 1 to 4, the dropdown lists
            // values 15, 16, 17 and 18 in that sequence.
            var types = new[]
            {
                new {Order=1, Text="Pedido de Prorrogação Primeiro Prazo NF-e", Value=15},
                new {Order=2, Text="Pedido de Prorrogação Segundo Prazo NF-e", Value=16},
                new {Order=3, Text="Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e", Value=17},
                new {Order=4, Text="Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e", Value=18}
            }.ToList().OrderBy(x => x.Order).ThenBy(x => x.Text);

            FilterEventTypeList = new SelectList(types, "Value", "Text");
        }
    }

    /// <summary>
    /// One event row. EventId, EventType and ProcessDataId carry no caption; the other four have
    /// Portuguese labels.
    /// </summary>
    public class EventListModel
    {
        public long EventId { get; set; }

        public int EventType { get; set; }

        [Display(Name = "Tipo do evento")]
        public string EventTypeDescription { get; set; }

        [Display(Name = "Data e hora")]
        public string EventDate { get; set; }

        [Display(Name = "Sequencial")]
        public string Sequential { get; set; }

        [Display(Name = "Protocolo")]
        public string NumberProtocol { get; set; }

        public long ProcessDataId { get; set; }
    }
}
