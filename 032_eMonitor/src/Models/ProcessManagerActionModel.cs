/*
 * Describes one action entry: a label, two class strings, and the MVC controller and action names
 * it points to.
 */
namespace eMonitor.Models
{
    public class ProcessManagerActionModel
    {
        public string Class { get; set; }

        public string Name { get; set; }

        public string ImagesClass { get; set; }

        public string Controller { get; set; }

        public string Action { get; set; }
    }
}
