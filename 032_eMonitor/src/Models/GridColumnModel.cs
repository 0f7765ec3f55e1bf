/*
 * Describes a grid column: bound field, title and an optional width.
 */
using System;
using System.Web;

namespace eMonitor.Models
{
    public class GridColumnModel
    {
        public String FieldName { get; set; }
        public String Title { get; set; }
        public int? Width { get; set; }
    }
}
