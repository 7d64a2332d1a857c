/*
 * Holds products keyed by name, compared without case, and sums their costs. A product added with
 * a name already present is ignored. The list also acts as a cursor through each item's Current
 * flag: Start marks the first item and clears the others, and MoveNext moves the mark to the
 * following item.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class ProductList
    {
        private List<Product> m_list;
        public ProductList()
        {
            m_list = new List<Product>();
        }
        public int Count
        {
            get { return m_list.Count; }
        }
        public List<Product> List
        {
            get { return m_list; }
        }
        /// <summary>
        /// Sums only each item's own CostMB, not its nested prerequisites or children.
        /// </summary>
        public float CostMB
        {
            get
            {
                float totalCost = 0;
                foreach (Product item in m_list)
                {
                    totalCost += item.CostMB;
                }
                return totalCost;
            }
        }
        /// <summary>
        /// A duplicate name, compared without case, is dropped silently, so the first product with
        /// that name stays.
        /// </summary>
        public void Add(Product item)
        {
            if (ProductExists(item.Name))
                return;
            m_list.Add(item);
        }
        public bool ProductExists(string name)
        {
            foreach (Product item in m_list)
            {
                if (0 == string.Compare(item.Name, name,true))
                {
                    return true;
                }
            }
            return false;
        }
        public Product GetMainProduct()
        {
            foreach (Product item in m_list)
            {
                if (item.MainProduct)
                {
                    return item;
                }
            }
            return null;
        }
        public Product GetItemByName(string name)
        {
            foreach (Product item in m_list)
            {
                if (0 == string.Compare(item.Name, name, true))
                {
                    return item;
                }
            }
            return null;
        }
        public Product GetCurrentItem()
        {
            foreach (Product item in m_list)
            {
                if(item.Current)
                {
                    return item;
                }
            }
            return null;
        }
        public Product GetOptionItem()
        {
            foreach (Product item in m_list)
            {
                if(item.HasOptions)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Needs at least one item, because m_list[0] on an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Product Start()
        {
            Product oRtn = m_list[0];
            oRtn.Current = true;
            for (int i = 1; i < Count; ++i)
            {
                m_list[i].Current = false;
            }
            return oRtn;
        }
        /// <summary>
        /// Moves the mark from the first Current item to the next item and returns that item.
        /// Example with three items after Start: successive calls return item 1, item 2, then null,
        /// and item 2 keeps its mark. If no item is Current, the result is also null.
        /// </summary>
        public Product MoveNext()
        {
            int iCount = Count;
            for (int i = 0; i < iCount; ++i)
            {
                Product oTmp = m_list[i];
                if (oTmp.Current)
                {
                    if (i + 1 < iCount)
                    {
                        oTmp.Current = false;
                        oTmp = m_list[i + 1];
                        oTmp.Current = true;
                        return oTmp;
                    }
                }
            }
            return null;
        }
    }
}
