/*
 * Keeps a product's preset choices under a single-selection rule. SetSelection marks the preset
 * whose name matches and clears the rest, and HasSelection reports whether any preset is currently
 * marked.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class PreOptionList
    {
        private List<PreOption> m_list;

        public PreOptionList()
        {
            m_list = new List<PreOption>();
        }

        public int Count
        {
            get { return m_list.Count; }
        }
        /// <summary>
        /// Scans the list on every read and returns false for an empty list.
        /// </summary>
        public bool HasSelection
        {
            get
            {
                foreach(PreOption item in m_list)
                {
                    if(item.Selected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public List<PreOption> List
        {
            get { return m_list; }
        }
        public string DisplayName
        {
            get;
            set;
        }
        public void Add(PreOption item)
        {
            m_list.Add(item);
        }
        public bool Remove(PreOption item)
        {
            return m_list.Remove(item);
        }
        public void Clear()
        {
            m_list.Clear();
        }
        /// <summary>
        /// Case-sensitive comparison that returns the first match or null.
        /// </summary>
        public PreOption GetItemByName(string name)
        {
            foreach (PreOption item in m_list)
            {
                if (0 == string.Compare(item.Name, name))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Every item is rewritten, so an unknown name leaves nothing selected and returns false.
        /// If names repeat, every matching preset is marked.
        /// </summary>
        public bool SetSelection(string name)
        {
            bool bRtn = false;
            foreach (PreOption item in m_list)
            {
                if (0 == string.Compare(item.Name, name))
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
