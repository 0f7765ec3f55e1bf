// Stand-in for Telerik.Web.Mvc.UI.GridColumnSettings: the description of one grid column that a view renders.
using System.Collections.Generic;

namespace Telerik.Web.Mvc.UI
{
    public class GridColumnSettings
    {
        public GridColumnSettings()
        {
            Sortable = true;
            Filterable = true;
            Encoded = true;
            Visible = true;
            HtmlAttributes = new Dictionary<string, object>();
            HeaderHtmlAttributes = new Dictionary<string, object>();
        }

        public string Member { get; set; }
        public string Title { get; set; }
        public string Width { get; set; }
        public string Format { get; set; }
        public string ClientTemplate { get; set; }
        public bool Sortable { get; set; }
        public bool Filterable { get; set; }
        public bool Encoded { get; set; }
        public bool Visible { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; private set; }
        public IDictionary<string, object> HeaderHtmlAttributes { get; private set; }
    }
}
