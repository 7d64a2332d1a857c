/*
 * A list of System.Version values that can be filled from text and exported as a readable list.
 * String input goes through ConvertUtils.ToVersion, and the Add overload that takes a Version
 * drops nulls.
 */
using System;
using System.Collections.Generic;
using System.Text;

using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class VersionList
    {
        List<System.Version> m_list;
        public VersionList()
        {
            m_list = new List<System.Version>();
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        public List<System.Version> List 
        {
            get
            {
                return m_list;
            }
        }

        public void Add(System.Version item)
        {
            if (item != null)
            {
                m_list.Add(item);
            }
        }

        public void Add(string szVer)
        {
            System.Version ver = ConvertUtils.ToVersion(szVer);
            this.Add(ver);
        }

        /// <summary>
        /// Splits on ';' and adds each part, empty parts included; a null input throws. Any part
        /// that ToVersion turns into null is dropped by Add.
        /// </summary>
        public void AddList(string szInput)
        {
            string[] rows = szInput.Split(';');
            foreach (string row in rows)
            {
                this.Add(row);
            }
        }

        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// Uses Version equality, which compares every component, so 1.0 and 1.0.0 are not equal.
        /// </summary>
        public bool Contains(System.Version item)
        {
            return m_list.Contains(item);
        }

        /// <summary>
        /// Joins the versions with commas and puts " or " before the last one. For example, [1.0,
        /// 2.0, 3.0] gives "1.0, 2.0 or 3.0", two items give "1.0 or 2.0", and an empty list gives
        /// an empty string.
        /// </summary>
        public string ExportToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_list.Count; ++i)
            {
                System.Version item = m_list[i]; 
                if(i == 0)
                {
                    sb.Append(item.ToString());
                }
                else if (i == m_list.Count - 1)
                {
                    sb.AppendFormat(" or {0}", item.ToString());
                }
                else
                {
                    sb.AppendFormat(", {0}", item.ToString());
                }
            }

            return sb.ToString();
        }
    }
}
