/*
 * Lets the user edit display settings that live in IDWregistry: header, normal and graphic font
 * sizes, marker sizes for samples and grid points, the number of grid color bands and ten grid
 * colors. Window_Loaded copies the registry values into combo boxes and a color list, and the
 * dialog then works only on those controls and the static colors array. Double-clicking a color
 * entry opens a color dialog that can replace it. bnOk_Click writes everything back and sets
 * retcode, while Escape or closing the window saves nothing. The window position is restored on
 * load and stored on every close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace IDW
{
    public partial class WOptions : Window
    {
        /// <summary>
        /// Becomes true only after OK has written the settings back, so the owner can tell a
        /// confirmed dialog from a cancelled one.
        /// </summary>
        public bool retcode;
        string dbtable = "WOptions";

        /// <summary>
        /// Static and shared by all instances; each load refills it from the registry,
        /// double-clicks edit it in place and OK writes all ten entries back.
        /// </summary>
        static SolidColorBrush [] colors = new SolidColorBrush[10];

        /// <summary>
        /// Combo index i stands for fontsizes[i], so index 0 is 10 points and index 26 is 36.
        /// </summary>
        int[] fontsizes = {10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36 };
        /// <summary>
        /// Combo index i stands for markersizes[i], from 1 to 15 points.
        /// </summary>
        int[] markersizes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

        public WOptions(Window owner)
        {
            InitializeComponent();
            Owner = owner;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cbHeaderFontsize.Items.Clear();
            cbNormalFontsize.Items.Clear();
            foreach (int fontsize in fontsizes)
            {
                // The text is only a label; the selection is read back by index, not by parsing
                // this text.
                cbHeaderFontsize.Items.Add(fontsize + " pg");
                cbNormalFontsize.Items.Add(fontsize + " pg");
                cbGraphicFontsize.Items.Add(fontsize + " pg");
            }
            int headerFont = IDWregistry.HeaderFont;
            int normalFont = IDWregistry.NormalFont;
            int graphicFont = IDWregistry.GraphicFont;
            // A registry size that is not in the list leaves that combo unselected, and OK then
            // keeps the stored value because it only writes when SelectedIndex is at least zero.
            for (int i = 0; i < fontsizes.Length; i++)
            {
                if (headerFont == fontsizes[i])
                {
                    cbHeaderFontsize.SelectedIndex = i;
                }
                if (normalFont == fontsizes[i])
                {
                    cbNormalFontsize.SelectedIndex = i;
                }
                if (graphicFont == fontsizes[i])
                {
                    cbGraphicFontsize.SelectedIndex = i;
                }
            }

            foreach (int markersize in markersizes)
            {
                cbMarkersize.Items.Add(markersize + " point");
                cbGridmarkersize.Items.Add(markersize + " point");
            }

            for (int i = 0; i < markersizes.Length; i++)
            {
                if (IDWregistry.Markersize ==  markersizes[i])
                {
                    cbMarkersize.SelectedIndex = i;
                }
                if (IDWregistry.Gridmarkersize == markersizes[i])
                {
                    cbGridmarkersize.SelectedIndex = i;
                }
            }

            listboxGridColors.Items.Clear();
            // Adds one 200 by 20 canvas per color, so the list index equals the color index used
            // by the double-click handler and by OK.
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = IDWregistry.getGridColors(i);
                Canvas canvas = new Canvas();
                canvas.Height= 20.0;
                canvas.Width = 200.0;
                canvas.Background = colors[i];
                listboxGridColors.Items.Add(canvas);
            }
            // Valid counts are 2 to 10, and any other value is reset to 5 and stored.
            if (IDWregistry.Maxgridcolors < 2 || IDWregistry.Maxgridcolors > 10)
            {
                IDWregistry.Maxgridcolors = 5;
            }
            // The combo index is the count minus 2, so 5 colors select index 3.
            cbMaxGridColors.SelectedIndex = IDWregistry.Maxgridcolors -2;




            setFontsize();
            // Restores the position saved under this dialog's own key by Window_Closing.
            Basis.setWindowPositionFromRegistry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);

        }



        void setFontsize()
        {
            int headerFontsize = IDWregistry.HeaderFont;
            int normalFontsize = IDWregistry.NormalFont;
            this.FontSize = normalFontsize;
            labelTitle.FontSize = headerFontsize;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Return acts like OK and Escape like the cancel button, and the key press is marked
            // handled.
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

        private void listboxGridColors_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            int index = listboxGridColors.SelectedIndex;
            if (index < 0)
            {
                Basis.ErrorMsg("Please select a color in the list", "Info");
                return;
            }
            WColorDialog wColorDialog = new WColorDialog();
            wColorDialog.setColor(colors[index]);
            wColorDialog.ShowDialog();
            if (wColorDialog.Retcode)
            {
                Canvas canvas = (Canvas)listboxGridColors.SelectedItem;
                // The chosen color is stored as a new opaque brush in both the array and the
                // canvas, so the list shows it at once.
                colors[index] = new SolidColorBrush(Color.FromArgb(255, (byte)wColorDialog.Red, (byte)wColorDialog.Green, (byte)wColorDialog.Blue));
                canvas.Background = colors[index];
            }
        }



        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            // OK stops here, because the color count is derived from this index.
            if (cbMaxGridColors.SelectedIndex == -1)
            {
                Basis.ErrorMsg("Please select a number of the maximal grid colors", "Info");
                return;
            }

            if (cbHeaderFontsize.SelectedIndex >= 0)
            {
                IDWregistry.HeaderFont = fontsizes[cbHeaderFontsize.SelectedIndex];
            }
            if (cbNormalFontsize.SelectedIndex >= 0)
            {
                IDWregistry.NormalFont = fontsizes[cbNormalFontsize.SelectedIndex];
            }
            if (cbGraphicFontsize.SelectedIndex >= 0)
            {
                IDWregistry.GraphicFont = fontsizes[cbGraphicFontsize.SelectedIndex];
            }

            if (cbMarkersize.SelectedIndex >= 0)
            {
                IDWregistry.Markersize = markersizes[cbMarkersize.SelectedIndex];
            }
            if (cbGridmarkersize.SelectedIndex >= 0)
            {
                IDWregistry.Gridmarkersize = markersizes[cbGridmarkersize.SelectedIndex];
            }
            // Reverses the load mapping: index 3 stores 5 colors.
            IDWregistry.Maxgridcolors = cbMaxGridColors.SelectedIndex + 2;
            // All ten colors are saved, even when fewer bands are in use.
            for (int i = 0; i < colors.Length; i++)
            {
                IDWregistry.setGridColors(i, colors[i]);
            }
            retcode = true;
            Close();
        }

        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            // Closes without writing anything and leaves retcode false.
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is never cancelled, and the position is saved on every close path, OK and
            // Escape included.
            e.Cancel = false;
            Basis.writeWindowPosition2Registry(this, IDWregistry.C_REG_ADR + "\\position", "table" + dbtable);
        }
    }
}
