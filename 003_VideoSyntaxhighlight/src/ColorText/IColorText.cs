using System.Text;

namespace Video_Syntaxhighlight.ColorText
{
    /// <summary>
    /// Callers pass line and character counts, and the number of the current line.
    /// </summary>
    public interface IColorText
    {
        ///<summary>
        /// Anzahlen der Zeilen und Zeichen im StringBuilder uebertragen
        ///</summary>
        void setNumberofRows(int numberOfLines, int numberOfRows);

        ///<summary>
        /// Actuelle Zeile ermitteln unt die entspechende Zeile aktuallisieren
        ///</summary>
        void setActualRow(int actualrow);
    }
}
