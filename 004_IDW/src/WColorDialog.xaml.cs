/*
 * Lets the user mix a colour with three sliders for red, green and blue, and shows the result in
 * canvasColor as the sliders move. A caller passes the starting colour to setColor, shows the
 * dialog modally, then reads Retcode and, if it is true, the Red, Green and Blue values. Return
 * and Escape act as OK and Cancel from the keyboard. The window position is kept in the registry
 * under this dialog's own value name.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace IDW
{
    public partial class WColorDialog : Window
    {
        private bool retcode = false;
        string dbtable = "WColorDialog";

        /// <summary>
        /// True only after OK; Cancel, Escape and the title bar leave it false.
        /// </summary>
        public bool Retcode
        {
            get { return retcode; }
        }

        /// <summary>
        /// Slider values are doubles; the int cast drops any fraction, e.g. 127.8 gives 127.
        /// </summary>
        public int Red { get { return (int)slRed.Value; } }
        public int Green { get { return (int)slGreen.Value; } }
        public int Blue { get { return (int)slBlue.Value; } }

        public WColorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The colour the dialog starts from.
        /// </summary>
        public void setColor(SolidColorBrush brush)
        {
            slRed.Value = brush.Color.R;
            slGreen.Value = brush.Color.G;
            slBlue.Value = brush.Color.B;
            // Called directly because ValueChanged does not fire for a slider whose value is
            // unchanged, yet the preview must show the starting colour.
            slColor_ValueChanged(null, null);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Basis.setWindowPositionFromRegistry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);
        }

        private void slColor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            canvasColor.Background = new SolidColorBrush(Color.FromRgb((byte)Red, (byte)Green, (byte)Blue));
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Return goes through bnOk_Click, which sets retcode before closing. Escape closes
            // with retcode left false.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                e.Handled = true;
                bnOk_Click(sender, e);
            }
            if (Keyboard.IsKeyDown(Key.Escape))
            {
                e.Handled = true;
                bnEsc_Click(sender, e);
            }
        }

        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            retcode = true;
            Close();
        }

        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every way of closing (OK, Cancel, keys or the title bar), so the position is
            // saved each time.
            Basis.writeWindowPosition2Registry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);
        }
    }
}
