/*
 * Builds a name by joining an ordered list of parts with a separator. Fixed parts are added with
 * their value straight away. Dynamic parts are registered by path and attribute flag, then filled
 * later by path through SetValueToDynamicNameCreation. The group string lets a caller check which
 * creator applies through IsCorretGroup. GenerateDynamicName reads the parts in insertion order,
 * so the order of the add calls sets the layout of the name.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model
{
    public class DynamicNameCreator
    {
        /// <summary>
        /// Insertion order is output order, and a dynamic part that was never filled has a null
        /// Value, which string.Join writes as empty text.
        /// </summary>
        List<AbstractNameItemCreator> _items = new List<AbstractNameItemCreator>();
        string _separator;
        string _group;

        public DynamicNameCreator(string group,string separator)
        {
            this._group = group;
            this._separator = separator;
        }

        public void AddDefaultItem(string value)
        {
            AbstractNameItemCreator item = new DefaultNameItemCreator();
            item.Value = value;
            _items.Add(item);
        }

        public void AddItem(string path,bool isAttribute)
        {
            AbstractNameItemCreator item = new DynamicNameItemCreator();
            ((DynamicNameItemCreator)item).Path = path;
            ((DynamicNameItemCreator)item).IsAttribute = isAttribute;
            _items.Add(item);
        }

        public bool IsCorretGroup(string group)
        {
            return this._group == group;
        }

        public bool HasItemToDynamicNameCreation(string path, bool isAttribute)
        {
            return _items.Any(x => x is DynamicNameItemCreator && ((DynamicNameItemCreator)x).Path.Equals(path) && ((DynamicNameItemCreator)x).IsAttribute == isAttribute);
        }

        public void SetValueToDynamicNameCreation(string path,string value)
        {
            // Only the first part with this path is filled, whatever its IsAttribute flag, and an
            // unknown path is ignored.
            var item = _items.FirstOrDefault(x => x is DynamicNameItemCreator && ((DynamicNameItemCreator)x).Path.Equals(path));
            if(item != null)
            {
                item.Value = value;
            }
            
        }
        
        public string GenerateDynamicName()
        {
            // For example, separator "-" with parts "NF" and "123" gives "NF-123".
            return string.Join(_separator, _items.Select(x => x.Value).ToList());
        }

        private abstract class AbstractNameItemCreator
        {
            public string Value { get; set; }
        }

        private class DefaultNameItemCreator : AbstractNameItemCreator
        {
            
        }

        private class DynamicNameItemCreator : AbstractNameItemCreator
        {
            public string Path { get; set; }
            public bool IsAttribute { get; set; }
        }
    }
}
