/*
 * Code-behind for the tab header control; MyTabItem sets its title label and wires up its close
 * button.
 */
using System.Windows;
using System.Windows.Controls;


namespace TabControl_CloseButton
{
    /// <summary>
    /// CloseableHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class CloseableHeader : UserControl
    {
        //コンストラクター
        public CloseableHeader()
        {
            InitializeComponent();
        }
    }
}
