/*
 * Holds a view's name, the one value the debugger shows for a view, with the backing field hidden
 * from the debugger.
 */
using System.Diagnostics;

namespace VisualDB.Entities
{
    [DebuggerDisplay("Name={Name}")]
    public class ViewEntity
    {      
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
