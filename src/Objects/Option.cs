/*
 * An option rendered as installer arguments. ItemList creates the item list lazily, while
 * GetInstallString and SetPreOption read the field directly. Neither of them creates the list, and
 * both return their empty result when no items exist.
 */
using System.Text;

namespace TeldeVik.Objects
{
    public class Option : NameObject
    {
        OptionItemList m_items;
        public Option()
        {
        }

        public OptionUIType UIType { get; set; }

        public OptionValueType ValType { get; set; }

        public OptionItemList ItemList
        {
            get
            {
                if (this.m_items == null)
                {
                    this.m_items = new OptionItemList();
                }

                return this.m_items;
            }
        }

        /// <summary>
        /// Radio buttons give one " Name=value", using the option's own name and the selected
        /// item's escaped value, or an empty string if nothing is selected. Check boxes give "
        /// ItemName=1" or " ItemName=0" per item, so item A selected and item B not gives " A=1
        /// B=0". Any other UIType gives an empty string.
        /// </summary>
        public string GetInstallString()
        {
            if (this.m_items != null && this.m_items.Count > 0)
            {
                switch (this.UIType)
                {
                    case OptionUIType.RadioButton:
                        {
                            OptionItem item = this.m_items.GetSelectedItem();
                            if (item != null)
                            {
                                return string.Format(" {0}={1}", this.Name, Utilities.StringUtils.EscapeSpace(item.Value));
                            }

                            break;
                        }
                    case OptionUIType.CheckBox:
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (OptionItem item in this.m_items.List)
                            {
                                string val = item.Selected ? "1" : "0";
                                sb.Append(string.Format(" {0}={1}", item.Name, val));
                            }

                            return sb.ToString();
                        }
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Finds the item tied to the pre-option name and selects it through its Value rather than
        /// the item itself. Returns false when there are no items or none matches.
        /// </summary>
        public bool SetPreOption(string optName)
        {
            if (this.m_items != null && this.m_items.Count > 0)
            {
                OptionItem item = this.m_items.GetItemByPreOption(optName);
                if (item != null )
                {
                    this.m_items.SetSlectedItem(item.Value);
                    return true;
                }
            }

            return false;
        }
    }
}
