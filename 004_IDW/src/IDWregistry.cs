/*
 * Reads and writes the IDW program's options in the registry through Basis: integer sizes for
 * fonts and markers, the count of grid colours, and one colour per grid band stored under
 * "GridColor" plus its index. Each getter reads the registry on every call and falls back to a
 * default when nothing usable is stored. Each setter writes straight back. Grid colours are
 * written with brush.Color.ToString() and read back through Basis.getColor.
 */
using System.Windows.Media;

namespace IDW
{
    /// <summary>
    /// The options kept in the registry under C_REG_ADR, each with its default for when nothing
    /// is stored.
    /// </summary>
    class IDWregistry
    {
        public static string C_REG_ADR = "SOFTWARE\\COMPANY\\WPF-IDW";

        // Light to dark, so that each higher band takes a darker colour.
        static string[] defaultGridColors = { "#FFFFFFCC", "#FFFFEDA0", "#FFFED976", "#FFFEB24C", "#FFFD8D3C",
                                              "#FFFC4E2A", "#FFE31A1C", "#FFBD0026", "#FF800026", "#FF4D0013" };

        public static int HeaderFont
        {
            get { return readInt("HeaderFont", 16); }
            set { Basis.WriteRegInt(C_REG_ADR, "HeaderFont", value); }
        }

        public static int NormalFont
        {
            get { return readInt("NormalFont", 12); }
            set { Basis.WriteRegInt(C_REG_ADR, "NormalFont", value); }
        }

        public static int GraphicFont
        {
            get { return readInt("GraphicFont", 10); }
            set { Basis.WriteRegInt(C_REG_ADR, "GraphicFont", value); }
        }

        public static int Markersize
        {
            get { return readInt("Markersize", 5); }
            set { Basis.WriteRegInt(C_REG_ADR, "Markersize", value); }
        }

        public static int Gridmarkersize
        {
            get { return readInt("Gridmarkersize", 3); }
            set { Basis.WriteRegInt(C_REG_ADR, "Gridmarkersize", value); }
        }

        public static int Maxgridcolors
        {
            get { return readInt("Maxgridcolors", 5); }
            set { Basis.WriteRegInt(C_REG_ADR, "Maxgridcolors", value); }
        }

        public static SolidColorBrush getGridColors(int i)
        {
            string color = Basis.ReadRegString(C_REG_ADR, "GridColor" + i);
            return Basis.getColor(color.Length > 0 ? color : defaultGridColors[i]);
        }

        public static void setGridColors(int i, SolidColorBrush brush)
        {
            // Color.ToString() gives the #AARRGGBB form that the defaults use, so getGridColors
            // reads it back the same way.
            Basis.WriteRegString(C_REG_ADR, "GridColor" + i, brush.Color.ToString());
        }

        // ReadRegInt gives 0 when nothing is stored; no option is 0.
        static int readInt(string key, int defaultValue)
        {
            int value = Basis.ReadRegInt(C_REG_ADR, key);
            // A stored negative value also falls back, e.g. a stored Markersize of -2 reads as 5.
            return value > 0 ? value : defaultValue;
        }
    }
}
