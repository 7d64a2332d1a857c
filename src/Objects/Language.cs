/*
 * A language entry with an ID, and a list of such entries. ToString returns the display name, so
 * anything that formats a Language this way shows that text, which may be null.
 */
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class Language : NameObject
    {
        public Language()
        {
            
        }

        public string ID { get; set; }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }

    public class LanguageList
    {
        List<Language> m_list;
        public LanguageList()
        {
            m_list = new List<Language>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<Language> List 
        {
            get
            {
                return m_list;
            }
        }

        public void Add(Language item)
        {
            if (item != null)
            {
                m_list.Add(item);
            }
        }

        /// <summary>
        /// Builds and adds a new entry, then returns it so the caller can keep setting it up. The
        /// item is never null, so Add always stores it.
        /// </summary>
        public Language Add(string name, string dispalyName, string id)
        {
            Language item = new Language();
            item.Name = name;
            item.DisplayName = dispalyName;
            item.ID = id;

            this.Add(item);
            return item;
        }
    }
}
