/*
 * Static helper that builds a new BindingCollection<T> holding the list's items in the same order,
 * added one by one through Add. The source list is left unchanged.
 */
using System.Collections.Generic;

namespace Revit.Archive
{
    public class SortOderTool<T>
    {
        public static BindingCollection<T> GetList(List<T> list)
        {
            BindingCollection<T> bindingTypes = new BindingCollection<T>();
            foreach (T item in list)
            {
                bindingTypes.Add(item);
            }
            return bindingTypes;
        }
    }
}
