using System.Text;

namespace JalvaTec.eForms.New.Core.Util
{
    /// <summary>
    /// O Helper, as IOBusinessHelper (015) implements it.
    /// </summary>
    public interface IOHelper
    {
    }
}
