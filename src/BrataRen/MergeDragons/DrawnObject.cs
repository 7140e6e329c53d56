/*
 * An object that holds its own copy of the categories passed at construction, so later changes to
 * the caller's array don't affect HasCategory.
 */
using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
    public class DrawnObject
    {
        readonly List<CategoryID> m_categories;

        public DrawnObject(params CategoryID[] categories)
        {
            m_categories = new List<CategoryID>(categories);
        }

        public bool HasCategory(CategoryID id)
        {
            return m_categories.Contains(id);
        }
    }
}
