using System.Globalization;

namespace DXFReader
{
    public static class StringExtension
    {
        /// <summary>
        /// Empty, null or unparseable input returns 0 and never throws. Parsing uses the current
        /// culture.
        /// </summary>
        public static int ToInt(this string value)
        {
            int r = 0;
            int.TryParse(value, out r);
            return r;
        }

        public static float ToFloat(this string value)
        {
            float r = 0;
            float.TryParse(value, out r);
            return r;
        }

        public static double ToDouble(this string value)
        {
            double r = 0;
            double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out r);
            return r;
        }
    }    
}
