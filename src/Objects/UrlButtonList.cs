/*
 * A list of URL buttons with lookup by name. Add skips null items, the three-argument Add returns
 * the button it created, and GetButtonUrl builds on GetItemByName.
 */
using System.Collections.Generic;

using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class UrlButtonList
    {
        List<UrlButton> m_list;
        public UrlButtonList()
        {
            m_list= new List<UrlButton>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<UrlButton> List 
        {
            get
            {
                return m_list;
            }
        }

        public void Add(UrlButton item)
        {
            if (item != null)
            {
                m_list.Add(item);
            }
        }

        public UrlButton Add(string name, string dispalyName, string url)
        {
            UrlButton item = new UrlButton();
            item.Name = name;
            item.DisplayName = dispalyName;
            item.ButtonUrl = url;

            this.Add(item);
            return item;
        }

        /// <summary>
        /// string.Compare with ignoreCase true makes the match case-insensitive, so "help" finds
        /// "Help". The first match wins, and null means no match.
        /// </summary>
        public UrlButton GetItemByName(string name)
        {
            foreach (UrlButton item in m_list)
            {
                if(string.Compare(item.Name, name, true) == 0)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string when no button has that name. A found button's URL is returned
        /// as stored, which may be null.
        /// </summary>
        public string GetButtonUrl(string name)
        {
            UrlButton item = this.GetItemByName(name);
            if( item != null )
            {
                return item.ButtonUrl;
            }

            return string.Empty;
        }
    }
}
