/*
 * Main window of the IDW program. It parses sample points and grid settings from text boxes,
 * passes them to an XYGraphic placed in graphicPanel, and shows the coordinates and estimate that
 * the graphic reports back through IShowData. The graphic is created in Window_Loaded, and later
 * handlers rely on it existing. The Calc button is the only path that feeds the graphic new data;
 * it checks all input first and changes nothing on the first error. The window position is
 * restored from and saved to the registry under the same key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;


namespace IDW
{
    public partial class MainWindow : Window, IShowData
    {
        /// <summary>
        /// Created in Window_Loaded with this window as its IShowData, so it is null until the
        /// window has loaded.
        /// </summary>
        XYGraphic graph;
        /// <summary>
        /// Used only to name the registry value that holds the window position.
        /// </summary>
        string dbtable = "IDW";

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            graph = new XYGraphic(this);
            graphicPanel.Children.Add(graph);
            Basis.setWindowPositionFromRegistry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);
            setFontsize();
            // The double-click reads the list, so setList runs before the first one.
            bnCalc_Click(null, null);
        }

        void setFontsize()
        {
            this.FontSize = IDWregistry.NormalFont;
            labelTitle.FontSize = IDWregistry.HeaderFont;
        }

        /// <summary>
        /// One sample x;y;w a line; a line or number that does not parse is named, and nothing
        /// changes.
        /// </summary>
        private void bnCalc_Click(object sender, RoutedEventArgs e)
        {
            List<XYW> list = new List<XYW>();
            // Split on '\n' only, so with Windows line ends a '\r' stays on the w field; tryNumber
            // trims it off before parsing.
            foreach (string line in tPoints.Text.Split('\n'))
            {
                // Blank lines, including a lone '\r', are skipped rather than reported.
                if (line.Trim().Length == 0) continue;
                string[] values = line.Split(';');
                double x, y, w;
                // Examples: "1;2" has two parts, and "1;2;x" fails on w. Either one stops the
                // whole click before the graphic is touched.
                if (values.Length != 3 || !tryNumber(values[0], out x) || !tryNumber(values[1], out y) || !tryNumber(values[2], out w))
                {
                    Basis.ErrorMsg("The line \"" + line.Trim() + "\" is not x;y;w", "Error");
                    return;
                }
                list.Add(new XYW(x, y, w));
            }
            double dx, dy;
            int potenz;
            // A grid spacing of 0 or less would never reach the end of the grid.
            if (!tryNumber(tDx.Text, out dx) || dx <= 0)
            {
                Basis.ErrorMsg("Grid dx \"" + tDx.Text + "\" is not a number greater than 0", "Error");
                return;
            }
            if (!tryNumber(tDy.Text, out dy) || dy <= 0)
            {
                Basis.ErrorMsg("Grid dy \"" + tDy.Text + "\" is not a number greater than 0", "Error");
                return;
            }
            // Any whole number is accepted here, including 0 and negatives.
            if (!int.TryParse(tPotenz.Text.Trim(), out potenz))
            {
                Basis.ErrorMsg("The IDW exponent \"" + tPotenz.Text + "\" is not a whole number", "Error");
                return;
            }
            // The graphic gets the list, exponent, value flag and grid spacing before
            // InvalidateVisual asks WPF to redraw with all of them.
            graph.setList(list);
            graph.setIdwPotenz(potenz);
            graph.WithValues(cbValues.IsChecked == true);
            graph.setGridValues(dx, dy);
            graph.InvalidateVisual();
        }

        bool tryNumber(string text, out double value)
        {
            // Float allows a sign, a decimal point and an exponent but no thousands separator. The
            // invariant culture makes the point the only decimal mark, e.g. "2.5" parses and "2,5"
            // does not.
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public void setCoords(double x, double y)
        {
            labelCoords.Content = "x: " + x.ToString("0.0") + "  y: " + y.ToString("0.0");
        }

        public void setIDW(double x, double y, double w)
        {
            labelIDW.Content = "IDW at " + x.ToString("0.0") + " / " + y.ToString("0.0") + ": " + w.ToString("0.00");
        }

        private void mnOptions_Click(object sender, RoutedEventArgs e)
        {
            WOptions wOptions = new WOptions(this);
            wOptions.ShowDialog();
            // Only when WOptions reports retcode true are the grid colours reloaded into the
            // graphic and the font sizes reapplied before redrawing.
            if (wOptions.retcode)
            {
                graph.setGridColors();
                setFontsize();
                graph.InvalidateVisual();
            }
        }

        private void mnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Uses the same key and value name as the restore in Window_Loaded.
            Basis.writeWindowPosition2Registry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);
        }
    }
}
