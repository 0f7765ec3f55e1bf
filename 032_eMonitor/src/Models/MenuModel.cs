/*
 * Describes one menu entry: key, text, image and tooltip, with action and controller names and a
 * link URL as targets.
 */
using System.Web;

namespace eMonitor.Models
{
    public class MenuModel
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public string ImageUrl { get; set; }
        public string ActionName { get; set; }
        public string ControllerName { get; set; }
        public string Tooltip { get; set; }
        public string LinkUrl { get; set; }
    }
}
