/*
 * One choice inside an option, holding the value written into the install string and a selection
 * flag. GetDisplayName falls back to Name when DisplayName is null or empty.
 */
namespace TeldeVik.Objects
{
    public class OptionItem : NameObject
    {
        public OptionItem()
        {
        }

        public string Value{get; set; }

        public bool Selected{get; set; }

        public string GetDisplayName()
        {
            if (string.IsNullOrEmpty(this.DisplayName) == false)
            {
                return this.DisplayName;
            }

            return this.Name;
        }
    }
}
