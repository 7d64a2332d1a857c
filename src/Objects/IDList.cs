/*
 * A list of integers with a factory that parses them from a delimited string.
 */
using TeldeVik.Utilities;
using System.Collections.Generic;

namespace TeldeVik.Objects
{
    public class IDList
    {
        List<int> m_list;

        public IDList()
        {
            m_list = new List<int>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<int> List 
        {
            get
            {
                return m_list;
            }
        }

        public void Add(int item)
        {
            m_list.Add(item);
        }

        /// <summary>
        /// Every character in delimiter acts as a separator, so ",;" splits "1,2;3" into three
        /// parts. Each part, empty ones included, goes through ConvertUtils.ToInt, so the count
        /// equals the number of parts. Input that StringValid rejects yields an empty list.
        /// </summary>
        public static IDList FromDelimitedString(string input, string delimiter)
        {
            IDList list = new IDList();
            if(StringUtils.StringValid(input))
            {
                string[] ids = input.Split(delimiter.ToCharArray());
                foreach(string id in ids)
                {
                    int val = ConvertUtils.ToInt( id, false );
                    list.Add(val);
                }
            }

            return list;
        }
    }
}
