/*
 * Holds the Option entries of a product, builds their combined installer argument text and applies
 * default choices to them. GetInstallString joins each option's own install string in list order.
 * Defaults come from one of two places. A PreOption supplies name/value pairs that select items by
 * option name and item value. The fixed preset methods instead try preset names in turn through
 * each option's SetPreOption.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TeldeVik.Objects
{
    public class OptionList
    {
        private List<Option> m_list;

        public OptionList()
        {
            m_list = new List<Option>();
        }

        public int Count
        {
            get { return m_list.Count; }
        }
        public List<Option> List
        {
            get { return m_list; }
        }
        public string DisplayName
        {
            get;
            set;
        }
        public void Add(Option item)
        {
            m_list.Add(item);
        }
        public bool Remove(Option item)
        {
            return m_list.Remove(item);
        }
        public void Clear()
        {
            m_list.Clear();
        }
        /// <summary>
        /// Case-sensitive, and the first match wins. SetDefaultOption relies on this lookup to find
        /// options by pair name.
        /// </summary>
        public Option GetItemByName(string name)
        {
            foreach (Option item in m_list)
            {
                if (0 == string.Compare(item.Name, name))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Strings are joined with no separator between them. An empty list yields an empty string.
        /// </summary>
        public string GetInstallString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Option item in m_list)
            {
                sb.Append(item.GetInstallString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Pairs that name no option, or an option without items, are skipped. The return value is
        /// the result of the last SetSlectedItem call made, so an earlier match followed by a
        /// failed one gives false. A null PreOption also gives false.
        /// </summary>
        public bool SetDefaultOption(PreOption preOpt)
        {
            bool bRtn = false;
            if (null != preOpt && null != preOpt.ItemList)
            {
                foreach (NameValuePair pair in preOpt.ItemList.List)
                {
                    Option option = GetItemByName(pair.Name);
                    if (null != option 
                        && null != option.ItemList 
                        && option.ItemList.Count > 0)
                    {
                        bRtn = option.ItemList.SetSlectedItem(pair.Value);
                    }
                }
            }
            return bRtn;
        }
        /// <summary>
        /// Each option tries "English" first and falls back to "ANSI" only when that first call
        /// returns false.
        /// </summary>
        public void SetDefaultOptionEnglish()
        {
            foreach (Option option in m_list)
            {
                bool bFound = option.SetPreOption("English");
                if(!bFound)
                {
                    option.SetPreOption("ANSI");
                }
            }
        }
        /// <summary>
        /// Same pattern, with "Metric" tried first and "ANSI" as the fallback.
        /// </summary>
        public void SetDefaultOptionANSIMetric()
        {
            foreach (Option option in m_list)
            {
                bool bFound = option.SetPreOption("Metric");
                if (!bFound)
                {
                    option.SetPreOption("ANSI");
                }
            }
        }
        /// <summary>
        /// Same pattern, with "ISO" tried first and "Metric" as the fallback.
        /// </summary>
        public void SetDefaultOptionISOMetric()
        {
            foreach (Option option in m_list)
            {
                bool bFound = option.SetPreOption("ISO");
                if (!bFound)
                {
                    option.SetPreOption("Metric");
                }
            }
        }
    }
}
