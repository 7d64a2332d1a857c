/*
 * Wraps a list of OptionItem entries with linear lookups by name, by value or by partial name, and
 * tracks one chosen entry through each item's Selected flag. Lookups return the first match in
 * list order, or null if nothing matches. SetSlectedItem keeps the selection exclusive by
 * rewriting every item's flag.
 */
using System.Collections.Generic;
using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class OptionItemList
    {
        private List<OptionItem> m_list;

        public OptionItemList()
        {
            m_list = new List<OptionItem>();
        }
        public int Count
        {
            get { return m_list.Count; }
        }
        /// <summary>
        /// Returns the backing list itself, so items added through it do not go through Add.
        /// </summary>
        public List<OptionItem> List
        {
            get { return m_list; }
        }
        public void Add(OptionItem item)
        {
            m_list.Add(item);
        }
        public bool Remove(OptionItem item)
        {
            return m_list.Remove(item);
        }
        public void Clear()
        {
            m_list.Clear();
        }
        /// <summary>
        /// string.Compare here is case-sensitive and culture-aware. A null name matches only an
        /// item whose Name is also null.
        /// </summary>
        public OptionItem GetItemByName(string name)
        {
            foreach (OptionItem item in m_list)
            {
                if (0 == string.Compare(item.Name, name))
                {
                    return item;
                }
            }
            return null;
        }
        public OptionItem GetItemByValue(string val)
        {
            foreach (OptionItem item in m_list)
            {
                if (0 == string.Compare(item.Value, val))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches when StringUtils.StringContains reports that the item's Name contains optVal,
        /// and returns the first such item.
        /// </summary>
        public OptionItem GetItemByPreOption(string optVal)
        {
            foreach (OptionItem item in m_list)
            {
                if(StringUtils.StringContains(item.Name,optVal))
                {
                    return item;
                }
            }
            return null;
        }
        public OptionItem GetSelectedItem()
        {
            foreach (OptionItem item in m_list)
            {
                if (item.Selected)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Selects every item whose Value equals val and clears all the others. When nothing
        /// matches, every item ends up unselected and the method returns false.
        /// </summary>
        public bool SetSlectedItem(string val)
        {
            bool bRtn = false;
            foreach (OptionItem item in m_list)
            {
                if (0 == string.Compare(item.Value, val))
                {
                    item.Selected = true;
                    bRtn = true;
                }
                else
                {
                    item.Selected = false;
                }
            }
            return bRtn;
        }
    }
}
