/*
 * Holds a department's id, name and sector type, and prints as the name alone, empty when the name
 * is null.
 */
namespace JalvaTec.eForms.VO.Department
{
    public class DepartmentVO
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public TypeSetorEnum TypeSetor { get; set; }

        public override string ToString()
        {
            return string.Format("{0}", this.Nome);
        }
    }
}
