/*
 * Converts strings and database-style objects into ints, dates, floats, booleans, versions and
 * option enums. On empty or unparseable input it returns a fixed default instead of throwing. The
 * Compare methods use these defaults as markers: a source that comes back as the default means "no
 * requirement", and a destination that comes back as the default fails.
 */
using TeldeVik.Objects;
using System;

namespace TeldeVik.Utilities
{
    public class ConvertUtils
    {
        /// <summary>
        /// Empty or unparseable input gives 0, or Int32.MinValue when minOnError is set, so callers
        /// can tell a failed parse from a real "0". Parsing follows Int32.TryParse with the current
        /// culture.
        /// </summary>
        public static int ToInt(string input, bool minOnError = false)
        {
            int out_val = 0;

            if (minOnError)
                out_val = Int32.MinValue;

            if (!String.IsNullOrEmpty(input))
            {
                int result;
                if (Int32.TryParse(input, out result))
                    out_val = result;
            }

            return out_val;
        }

        /// <summary>
        /// Math.Round without a mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static int ToInt(double input)
        {
            return (int)Math.Round(input);
        }

        /// <summary>
        /// null and DBNull give 0, and a conversion exception (for example from the string "abc")
        /// is swallowed and also gives 0.
        /// </summary>
        public static int ToInt(object input)
        {
            int out_val = 0;

            try
            {
                if (input != null && input != DBNull.Value)
                    out_val = Convert.ToInt32(input);

            }
            catch
            {
                out_val = 0;
            }

            return out_val;
        }

        /// <summary>
        /// A source of 0, including empty or unparseable text, always passes, and a destination of
        /// 0 fails; otherwise s2 must be at least s1. For example ("5","7") is true, ("5","3") is
        /// false and ("5","") is false.
        /// </summary>
        public static bool CompareInt(string s1, string s2)
        {
            //s1是源数据，s2是目的数据
            int i1 = ToInt(s1);
            if (i1 == 0)
                return true;

            int i2 = ToInt(s2);
            if (i2 == 0)
                return false;

            if (i2 >= i1)
                return true;

            return false;
        }

        /// <summary>
        /// DateTime.MinValue stands for both missing and unparseable input.
        /// </summary>
        public static DateTime ToDate(String input)
        {
            DateTime output_val = DateTime.MinValue;
            if (!String.IsNullOrEmpty(input))
            {
                if (!DateTime.TryParse(input, out output_val))
                    output_val = DateTime.MinValue;
            }

            return output_val;
        }

        public static DateTime ToDate(object input)
        {
            DateTime output_val = DateTime.MinValue;

            if (input != null && input != DBNull.Value)
            {
                try
                {
                    output_val = Convert.ToDateTime(input);
                }
                catch
                {
                    output_val = DateTime.MinValue;
                }
            }

            return output_val;
        }

        /// <summary>
        /// Follows the same rule as CompareInt, with DateTime.MinValue as the marker: a missing
        /// source date passes, a missing destination date fails, and otherwise the destination must
        /// be the same or later.
        /// </summary>
        public static bool CompareDate(string s1, string s2)
        {
            //s1是源数据，s2是目的数据
            DateTime i1 = ConvertUtils.ToDate(s1);
            if (i1 == DateTime.MinValue)
                return true;

            DateTime i2 = ConvertUtils.ToDate(s2);
            if (i2 == DateTime.MinValue)
                return false;

            if (i2 >= i1)
                return true;

            return false;
        }

        public static bool ToBoolean(object input)
        {
            bool out_val = false;

            if (input != null && input != DBNull.Value)
                out_val = Convert.ToBoolean(input);

            return out_val;
        }

        /// <summary>
        /// Case-insensitive "true", "yes" and "1" are true, as is any other nonzero integer text
        /// such as "-3"; "0", "false" and all other text are false.
        /// </summary>
        public static bool ToBoolean(string input)
        {
            if (!String.IsNullOrEmpty(input))
            {
                if (String.Compare(input, "TRUE", true) == 0)
                    return true;
                if (String.Compare(input, "Yes", true) == 0)
                    return true;
                if (String.Compare(input, "1", true) == 0)
                    return true;

                int result;
                if (Int32.TryParse(input, out result))
                    return ToBoolean(result);
            }

            return false;
        }

        public static bool ToBoolean(int input)
        {
            return input != 0;
        }

        public static float ToFloat(string input)
        {
            float out_val = 0;

            if (!String.IsNullOrEmpty(input))
            {
                if (!float.TryParse(input, out out_val))
                    out_val = 0;
            }

            return out_val;
        }

        /// <summary>
        /// Conversion errors are swallowed, leaving 0.
        /// </summary>
        public static float ToFloat(object input)
        {
            float out_val = 0;

            try
            {
                if (input != null && input != DBNull.Value)
                    out_val = Convert.ToSingle(input);
            }
            catch
            {
            }

            return out_val;
        }

        /// <summary>
        /// Input rejected by StringUtils.StringValid, or refused by the Version constructor (which
        /// needs two to four numeric parts), gives null, so "1.2.3" parses but "1" does not.
        /// </summary>
        public static Version ToVersion(string input)
        {
            if (StringUtils.StringValid(input))
            {
                try
                {
                    return new Version(input);
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Version counterpart of CompareInt, with null as the marker. Source "1.2" against
        /// destination "1.10" passes because Version compares each part numerically.
        /// </summary>
        public static bool CompareVersion(string s1, string s2)
        {
            //s1是源数据，s2是目的数据
            Version i1 = ToVersion(s1);
            if (i1 == null)
                return true;

            Version i2 = ToVersion(s2);
            if (i2 == null)
                return false;

            if (i2 >= i1)
                return true;

            return false;
        }

        /// <summary>
        /// Unmatched input falls back to RadioButton, and in ToValueType unmatched input falls back
        /// to String.
        /// </summary>
        public static OptionUIType ToUIType(string input)
        {
            if (StringUtils.StringEqual(input, OptionUIType.RadioButton.ToString()))
                return OptionUIType.RadioButton;
            if (StringUtils.StringEqual(input, OptionUIType.CheckBox.ToString()))
                return OptionUIType.CheckBox;

            return OptionUIType.RadioButton;
        }

        public static OptionValueType ToValueType(string input)
        {
            if (StringUtils.StringEqual(input, OptionValueType.String.ToString()))
                return OptionValueType.String;
            if (StringUtils.StringEqual(input, OptionValueType.Integer.ToString()))
                return OptionValueType.Integer;

            return OptionValueType.String;
        }

        /// <summary>
        /// Only a value that StringEqual matches to "x86" selects 32-bit; anything else, such as
        /// "x64", counts as 64-bit.
        /// </summary>
        public static bool To64Bit(string input)
        {
            return !StringUtils.StringEqual(input, "x86");
        }
    }
}
