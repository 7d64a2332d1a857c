/*
 * Two small lookup collections. DisplayPairList maps a display ID to a display name, and
 * NameValuePairList holds name/value pairs that it renders as one argument string. Both skip null
 * items in Add, build items through a two-argument Add overload, and find the first match with
 * StringUtils.StringEqual. The List properties return the inner list itself, so anything added
 * through them bypasses the null check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TeldeVik.Objects
{
    public class DisplayPair
    {
        public DisplayPair()
        {
        }

        public string DisplayId { get; set; }

        public string DisplayName { get; set; }
    }

    public class DisplayPairList
    {
        List<DisplayPair> m_list;
        public DisplayPairList()
        {
            m_list = new List<DisplayPair>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<DisplayPair> List 
        {
            get
            {
                return m_list;
            }
        }

        public void Add(DisplayPair item)
        {
            if (item != null)
            {
                m_list.Add(item);
            }
        }

        public void Add(string id, string name)
        {
            DisplayPair item = new DisplayPair();
            item.DisplayId = id;
            item.DisplayName = name;
            this.Add(item);
        }

        /// <summary>
        /// This is a linear scan that returns the first item whose ID matches, so with duplicate
        /// IDs the later items are never found. It returns null when nothing matches.
        /// </summary>
        public DisplayPair GetItemById(string id)
        {
            foreach (DisplayPair item in m_list)
            {
                if (Utilities.StringUtils.StringEqual(item.DisplayId, id))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string, not null, when the ID is unknown. A found item's name is
        /// returned as stored, which may still be null.
        /// </summary>
        public string GetNameById(string id)
        {
            DisplayPair item = this.GetItemById(id);
            if( item != null )
            {
                return item.DisplayName;
            }

            return string.Empty;
        }
    }

    public class NameValuePair
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// The leading space lets items be appended back to back as separate arguments. Only the
        /// value goes through EscapeSpace; the name is used as is.
        /// </summary>
        public string ToInstallString()
        {
            return " " + this.Name + "=" + Utilities.StringUtils.EscapeSpace(this.Value);
        }
    }

    public class NameValuePairList
    {
        List<NameValuePair> m_list;

        public NameValuePairList()
        {
            m_list = new List<NameValuePair>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<NameValuePair> List
        {
            get
            {
                return m_list;
            }
        }

        public void Add(NameValuePair item)
        {
            if (item != null)
            {
                m_list.Add(item);
            }
        }

        public void Add(string name, string val)
        {
            NameValuePair item = new NameValuePair();
            item.Name = name;
            item.Value = val;
            this.Add(item);
        }

        public NameValuePair GetItemByName(string name)
        {
            foreach (NameValuePair item in m_list)
            {
                if (Utilities.StringUtils.StringEqual(item.Name, name))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Concatenates each item's string in list order. The result starts with a space when there
        /// is at least one item, and it is empty when the list is empty.
        /// </summary>
        public string ToInstallString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (NameValuePair item in m_list)
            {
                sb.Append(item.ToInstallString());
            }

            return sb.ToString();
        }
    }
}
