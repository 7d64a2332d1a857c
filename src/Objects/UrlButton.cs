/*
 * A named button with a URL and two X/Y coordinate pairs. UrlValid reports whether StringValid
 * accepts the URL.
 */
using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public class UrlButton : NameObject
    {
        public string ButtonUrl { get; set; }

        public bool UrlValid
        {
            get
            {
                return StringUtils.StringValid( this.ButtonUrl );
            }
        }

        public Coordinates Coordinates { get; set; }
    }

    public class Coordinates
    {
        public Coordinates()
        {
        }

        /// <summary>
        /// Takes the values in the order x1, y1, x2, y2, which differs from the order the
        /// properties are declared in.
        /// </summary>
        public Coordinates(int x1, int y1, int x2, int y2)
        {
            this.X1 = x1;
            this.Y1= y1;
            this.X2 = x2;
            this.Y2 = y2;
        }

        public int X1 { get; set; }
        public int X2 { get; set; }
        public int Y1 { get; set; }
        public int Y2 { get; set; }

        /// <summary>
        /// True if any coordinate is positive. The parameterless constructor leaves all four at
        /// zero, so it gives false.
        /// </summary>
        public bool HasCoordinate
        {
            get
            {
                return X1 > 0 || Y1 > 0 || X2 > 0 || Y2 > 0;
            }
        }
    }
}
