/*
 * A WPF dialog that asks for a start value, step width and end value for an axis. It opens with
 * the caller's values shown in the text boxes. On Ok it checks and parses them back into the
 * public fields xa, xsw and xe, and sets Retcode only when all checks pass. The window position is
 * read from the registry on construction and saved on every close, under the same key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

/// <summary>
/// Achsenwerte eingeben
/// </summary>

namespace Ableitungen
{
    public partial class FInputAchse : Window
    {
        //--- Rückgabewert --------------------------------------------
        private bool retcode = false;//--- TRUE = weitergehen, FALSE = abbrechen
        /// <summary>
        /// Stays false unless Ok passes every check, so closing with Esc, the Escape key or the
        /// window frame reports a cancel.
        /// </summary>
        public bool Retcode
        {
            get
            {
                return retcode;
            }
        }
        //--- Achsenwerte ---------------------------------------------
        public decimal xa;
        /// <summary>
        /// Parsing on Ok writes into these fields directly, so they can change even when a later
        /// check fails; they are only reliable when Retcode is true.
        /// </summary>
        public decimal xsw;
        public decimal xe;
        //--- aktuelle Tabelle ----------------------------------------
        private string C_REG_ADR = @"SOFTWARE\SOLTANIX\LAGRANGE";
        /// <summary>
        /// Part of the registry value name ("dialog" + dbtable), used both when restoring and when
        /// saving the position, so the two calls must stay in step.
        /// </summary>
        private string dbtable = "FInputAchse";
        public FInputAchse(Window owner, decimal xa, decimal xsw, decimal xe)
        {
            InitializeComponent();
            Basis.setWindowPositionFromRegistryWidthHeight(this, C_REG_ADR + @"\position", "dialog" + dbtable);
            Owner = owner; WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.xa = xa;
            this.xsw = xsw;
            this.xe = xe;
        }

        /// <summary>
        /// Fenster öffnen
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows four decimal places, e.g. 1.5 becomes 1.5000 (with the current culture's
            // separator).
            txa.Text = xa.ToString("0.0000");
            txsw.Text = xsw.ToString("0.0000");
            txe.Text = xe.ToString("0.0000");
            txa.Focus();
        }
        
        /// <summary>
        /// Ok
        /// </summary>
        private void bnOk_Click(object sender, RoutedEventArgs e)
        {
            // Eingabe prüfen
            // 1) Anfangswert
            if (txa.Text.Trim().Length == 0)
            {
                Basis.ErrorMsg("Geben Sie bitte einen Anfangs-Wert ein", "Hinweis");
                txa.Focus();
                return;
            }
            if (txsw.Text.Trim().Length == 0)
            {
                Basis.ErrorMsg("Geben Sie bitte eine Schrittseite ein", "Hinweis");
                txsw.Focus();
                return;
            }
            if (txe.Text.Trim().Length == 0)
            {
                Basis.ErrorMsg("Geben Sie bitte einen Endwert ein", "Hinweis");
                txe.Focus();
                return;
            }
            // Runs only after all three fields are known to be non-empty, so an empty field gets
            // its own message.
            if (!Check.tryDecimalPosNeg(txa.Text.Trim(), out xa))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Anfangswert ein", "Hinweis");
                txa.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(txsw.Text.Trim(), out xsw))
            {
                Basis.ErrorMsg("Geben Sie bitte eine gültige Schrittweite ein", "Hinweis");
                txsw.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(txe.Text.Trim(), out xe))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Endwert ein", "Hinweis");
                txe.Focus();
                return;
            }
            // Equal start and end give no range. A descending range (start above end) passes here
            // and is checked by the sign rules below.
            if (xa == xe)
            {
                Basis.ErrorMsg("Der Anfangswert muss kleiner dem Endwert sein", "Hinweis");
                txe.Focus();
                return;
            }
            // A zero step could never move from start to end.
            if (xsw == 0.0M)
            {
                Basis.ErrorMsg("Die Schrittweite muss ungleich Null sein", "Hinweis");
                txsw.Focus();
                return;
            }
            // The step must point toward the end value, e.g. start 0, end 5, step -1 is rejected,
            // while start 5, end 0, step -0.5 is accepted by the next check.
            if (xa < xe && xsw < 0.0M)
            {
                Basis.ErrorMsg("Die Schrittweite muss größer Null sein", "Hinweis");
                txsw.Focus();
                return;
            }
            if (xa > xe && xsw > 0.0M)
            {
                Basis.ErrorMsg("Die Schrittweite muss kleiner Null sein", "Hinweis");
                txsw.Focus();
                return;
            }
            // Set just before Close so that Window_Closing still saves the position.
            retcode = true;          // Weitergehen
            this.Close();
        }
        
        /// <summary>
        /// Esc
        /// </summary>
        private void bnEsc_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Tastendruck
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // CR/ESC
            if (Keyboard.IsKeyDown(Key.Return)) { e.Handled = true; bnOk_Click(sender, e); }
            // Both keys are checked separately, so each one triggers its button's handler.
            if (Keyboard.IsKeyDown(Key.Escape)) { e.Handled = true; bnEsc_Click(sender, e); }
        }

        /// <summary>
        /// Prozedur bei Schließen
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is never blocked, so the position below is written on every close, whether
            // Ok or cancel.
            e.Cancel = false;
            //--- Fensterparameter sichern ----------------------
            Basis.writeWindowPosition2Registry(this, C_REG_ADR + @"\position", "dialog" + dbtable);
        }

        /// <summary>
        /// TextBox Focus
        /// </summary>
        private void tTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }
    }
}
