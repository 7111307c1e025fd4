using System.Globalization;

namespace Ableitungen
{
    /// <summary>
    /// Eingaben prüfen
    /// </summary>
    class Check
    {
        // A number with or without sign; point and comma both separate the decimals, whatever
        // the current culture is.
        public static bool tryDecimalPosNeg(string text, out decimal value)
        {
            return decimal.TryParse(text.Replace(',', '.'), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
        }
    }
}
