/*
 * A named preset with a Selected flag and name/value pairs that OptionList.SetDefaultOption
 * applies to options. ItemList is created on first access, so it never returns null.
 */
using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class PreOption : NameObject
    {
        private NameValuePairList m_optionList;

        public NameValuePairList ItemList
        {
            get
            {
                if (null == m_optionList)
                {
                    m_optionList = new NameValuePairList();
                }
                return m_optionList;
            }
        }
        public bool Selected
        {
            get;
            set;
        }
        public bool IsCustom
        {
            get
            {
                return StringUtils.StringEqual(Name,"Custom");
            }
        }
        public PreOption()
        {
        }
    }
}
