/*
 * Builds a tab item whose header is a CloseableHeader holding a title label and a close button.
 * The button is shown when the tab is selected or the pointer enters it. It is hidden when the tab
 * is deselected, or when the pointer leaves a tab that is not selected. The button's text turns
 * red while the pointer is over it. A click selects this tab and then calls the owner's
 * DeleteTabExecuted, which removes the selected tab, so the clicked tab is the one removed.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TabControl_CloseButton;
using System.Windows.Media;
using System.Windows.Input;

namespace TabControl_CloseButton
{
    /// <summary>
    /// CloseableTabItem
    /// </summary>
    class MyTabItem : TabItem
    {
        private CloseableHeader closableTabHeader;
        private IDeleteTabExecuted parent;

        /// <summary>
        /// parent must be non-null; it is used only when the close button is clicked.
        /// </summary>
        public MyTabItem(IDeleteTabExecuted parent)
        {
            this.parent = parent;

            // initial the header.
            // Because we only change the title,
            // we don't need to change it.
            closableTabHeader = new CloseableHeader();
            this.Header = closableTabHeader;

            // handle events on button.
            closableTabHeader.button_close.MouseEnter += new
                    MouseEventHandler(button_close_MouseEnter);
            closableTabHeader.button_close.MouseLeave += new
                    MouseEventHandler(button_close_MouseLeave);
            closableTabHeader.button_close.Click += new
                    RoutedEventHandler(button_close_Click);
        }

        /// <summary>
        /// Write-only: the title is stored in the header's label, so there is nothing to return
        /// from a getter.
        /// </summary>
        public String Title
        {
            set { closableTabHeader.label_TabTitle.Content = value; }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            closableTabHeader.button_close.Visibility = Visibility.Visible;
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            closableTabHeader.button_close.Visibility = Visibility.Hidden;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            closableTabHeader.button_close.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // A selected tab keeps its close button after the pointer leaves, matching OnSelected.
            if(!this.IsSelected)
            {
                closableTabHeader.button_close.Visibility = Visibility.Hidden;
            }
        }

        private void button_close_MouseEnter(object sender, MouseEventArgs e)
        {
            closableTabHeader.button_close.Foreground = Brushes.Red;
        }

        private void button_close_MouseLeave(object sender, MouseEventArgs e)
        {
            closableTabHeader.button_close.Foreground = Brushes.Black;
        }

        private void button_close_Click(object sender, RoutedEventArgs e)
        {
            // This must run before the owner call, which removes the selected tab. Without it,
            // clicking the button of a hovered but unselected tab would close a different tab.
            IsSelected = true;
            parent.DeleteTabExecuted();
        }
    }
}
