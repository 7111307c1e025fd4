/*
 * Analyses a polynomial of degree four or lower. Its coefficients and the plot ranges come from
 * text boxes. bnCalc_Click parses the inputs, and calcDatas writes the roots, y intercept,
 * symmetry, limits, extrema, inflection points and curvature ranges into the shared StringBuilder,
 * which then fills the editor. calcDatas also sets the coefficient fields of f', f'' and f''' (b,
 * c, d). bnCalc_Click hands these to the XYGraphic control with f, and draws each derivative only
 * while its menu item is checked. Roots come from the closed-form solver nullstellenPQ when the x³
 * and x^4 terms are zero, and otherwise from a 0.01-step sign-change scan refined by bisection in
 * nullstellen. The sample and derivative menu handlers set inputs or check marks and rerun
 * bnCalc_Click, while the font menu and Ctrl+wheel resize the controls' fonts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Text;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Input;

namespace Ableitungen
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Plot control created in Window_Loaded. bnCalc_Click draws into it, so it must exist
        /// before the first calculation runs.
        /// </summary>
        private XYGraphic graph;

        /// <summary>
        /// Coefficients of f, a4 for x^4 down to a0. bnCalc_Click fills them from the text boxes.
        /// </summary>
        private Decimal a4, a3, a2, a1, a0;
        /// <summary>
        /// Coefficients of f', set in calcDatas by the power rule: b3 = 4·a4, b2 = 3·a3, b1 = 2·a2,
        /// b0 = a1. b4 is always zero.
        /// </summary>
        private Decimal b4, b3, b2, b1, b0;
        /// <summary>
        /// Coefficients of f'', derived from b in calcDatas. c4 and c3 are always set to zero, so
        /// f'' is at most quadratic.
        /// </summary>
        private Decimal c4, c3, c2, c1, c0;
        /// <summary>
        /// Coefficients of f''', derived from c in calcDatas. Only d1 and d0 can be nonzero,
        /// because d2 = 3·c3 and c3 is zero.
        /// </summary>
        private Decimal d4, d3, d2, d1, d0;

        /// <summary>
        /// Plot ranges parsed from the four range boxes. nullstellen also uses xmin and xmax to
        /// widen its root scan when they reach beyond -20 or 20.
        /// </summary>
        private Decimal xmin, xmax, ymin, ymax;

        /// <summary>
        /// Forms the value name 'table' + dbtable that is passed to Basis for the window position
        /// on load and on close.
        /// </summary>
        private String dbtable = "Ableitungen1";

        /// <summary>
        /// Base key path. '\\position' is appended to it for the window position, both on load and
        /// on close.
        /// </summary>
        private String C_REG_ADR = "SOFTWARE\\SOLTANIX\\ABLEITUNGEN";

        /// <summary>
        /// Shared text buffer. calcDatas, printFunction, nullstellenPQ and nullstellen all append
        /// to it. bnCalc_Click clears it twice per run, once for the analysis text and once more
        /// for the value table.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Current font size in points. The Ctrl+wheel handler keeps it between 8 and 34.
        /// </summary>
        private int fontsize = 18;

        /* ************************************** INIT                *************************************/

        //INIT
        public MainWindow()
        {
            // Builds the XAML controls. The plot control is added later, in Window_Loaded.
            InitializeComponent();
        }


        //INIT
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The plot has to exist before the sample below runs, because that sample calls
            // bnCalc_Click, which draws into it.
            this.graph = new XYGraphic(this);
            this.graphicPanel.Children.Add(this.graph);

            // Starts with the sample x³ - 4·x² - 3·x + 5, which fills every input box and runs the
            // full calculation.
            this.LkBeispielScript4_Click(null, null);

            // Passes the same path and value name that Window_Closing uses, so a stored position
            // is picked up again.
            Basis.setWindowPositionFromRegistry(this, C_REG_ADR + "\\position", "table" + dbtable);
            // Applies 20 points to all listed controls. The fontsize field follows, so the next
            // Ctrl+wheel step starts from 20.
            setfontsize(20);
        }

        //CHANGE FONT_SIZE
        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only Ctrl+wheel resizes the fonts. Marking the preview event handled keeps the wheel
            // turn from also reaching the controls underneath.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                e.Handled = true;
                // Each notch changes the size by 2 points, clamped to 8..34. For example, at 34
                // another upward turn leaves 34.
                if (e.Delta > 0)
                {
                    this.fontsize += 2;
                    if (this.fontsize > 34)
                    {
                        this.fontsize = 34;
                    }
                }
                else
                {
                    this.fontsize -= 2;
                    if (this.fontsize < 8)
                    {
                        this.fontsize = 8;
                    }
                }
                // Unchecks every size item, and the switch then checks the item that matches the
                // new size. A size that is not in the list, such as an odd value, leaves no item
                // checked.
                clearFontMenues(null);
                switch (this.fontsize)
                {
                    case 8:
                        this.mnFont8pg.IsChecked = true;
                        break;
                    case 10:
                        this.mnFont10pg.IsChecked = true;
                        break;
                    case 12:
                        this.mnFont12pg.IsChecked = true;
                        break;
                    case 14:
                        this.mnFont14pg.IsChecked = true;
                        break;
                    case 16:
                        this.mnFont16pg.IsChecked = true;
                        break;
                    case 18:
                        this.mnFont18pg.IsChecked = true;
                        break;
                    case 20:
                        this.mnFont20pg.IsChecked = true;
                        break;
                    case 22:
                        this.mnFont22pg.IsChecked = true;
                        break;
                    case 24:
                        this.mnFont24pg.IsChecked = true;
                        break;
                    case 26:
                        this.mnFont26pg.IsChecked = true;
                        break;
                    case 28:
                        this.mnFont28pg.IsChecked = true;
                        break;
                    case 30:
                        this.mnFont30pg.IsChecked = true;
                        break;
                    case 32:
                        this.mnFont32pg.IsChecked = true;
                        break;
                    case 34:
                        this.mnFont34pg.IsChecked = true;
                        break;
                    default:
                        break;
                }
                setfontsize(this.fontsize);
            }
        }
        /* ************************************** MENUE               *************************************/
        private void mnFont_Click(object sender, RoutedEventArgs e)
        {
            // The size comes from the item's Tag, so each font menu item must carry a number as
            // its Tag. Convert.ToInt32 throws on a tag that is not numeric.
            MenuItem mi = (MenuItem)sender;
            // Passing the sender unchecks all the others and leaves only the clicked item checked.
            clearFontMenues(sender);
            setfontsize(Convert.ToInt32(mi.Tag));
        }
        //
        //MENÜ MATHE
        private void mnAbleitung1_Click(object sender, RoutedEventArgs e)
        {
            // Toggles whether f' is drawn, then recalculates so the plot follows at once. The
            // analysis text lists f' whether or not it is checked.
            this.mnAbleitung1.IsChecked = !this.mnAbleitung1.IsChecked;
            this.bnCalc_Click(null, null);
        }
        private void mnAbleitung2_Click(object sender, RoutedEventArgs e)
        {
            // Same as above for f''.
            this.mnAbleitung2.IsChecked = !this.mnAbleitung2.IsChecked;
            this.bnCalc_Click(null, null);
        }
        private void mnAbleitung3_Click(object sender, RoutedEventArgs e)
        {
            // Same as above for f'''.
            this.mnAbleitung3.IsChecked = !this.mnAbleitung3.IsChecked;
            this.bnCalc_Click(null, null);
        }
        //FONT_MENÜ
        private void clearFontMenues(object sender)
        {
            this.mnFont8pg.IsChecked = false;
            this.mnFont10pg.IsChecked = false;
            this.mnFont12pg.IsChecked = false;
            this.mnFont14pg.IsChecked = false;
            this.mnFont16pg.IsChecked = false;
            this.mnFont18pg.IsChecked = false;
            this.mnFont20pg.IsChecked = false;
            this.mnFont22pg.IsChecked = false;
            this.mnFont24pg.IsChecked = false;
            this.mnFont26pg.IsChecked = false;
            this.mnFont28pg.IsChecked = false;
            this.mnFont30pg.IsChecked = false;
            this.mnFont32pg.IsChecked = false;
            this.mnFont34pg.IsChecked = false;
            // With a null sender, as from the wheel handler, all items stay unchecked and the
            // caller checks the right one itself.
            if (sender != null)
            {
                ((MenuItem)sender).IsChecked = true;
            }
        }
        //
        //SET FONTSIZE
        private void setfontsize(int size)
        {
            // Stores the size so the wheel handler steps on from it. Each control is set by name,
            // so a new control needs its own line here to follow the size.
            this.fontsize = size;

            this.mainMenu.FontSize = size;
            this.mnClose.FontSize = size;
            this.mainSamples.FontSize = size;
            this.mnSamples1.FontSize = size;
            this.mnSamples2.FontSize = size;
            this.mnSamples3.FontSize = size;
            this.mnSamples4.FontSize = size;
            this.mnSamples5.FontSize = size;
            this.mnSamples6.FontSize = size;
            this.mainView.FontSize = size;

            this.mainFont.FontSize = size;
            this.mnFont8pg.FontSize = size;
            this.mnFont10pg.FontSize = size;
            this.mnFont12pg.FontSize = size;
            this.mnFont14pg.FontSize = size;
            this.mnFont16pg.FontSize = size;
            this.mnFont18pg.FontSize = size;
            this.mnFont20pg.FontSize = size;
            this.mnFont22pg.FontSize = size;
            this.mnFont24pg.FontSize = size;
            this.mnFont26pg.FontSize = size;
            this.mnFont28pg.FontSize = size;
            this.mnFont30pg.FontSize = size;
            this.mnFont32pg.FontSize = size;
            this.mnFont34pg.FontSize = size;

            this.ta4.FontSize = size;
            this.ta3.FontSize = size;
            this.ta2.FontSize = size;
            this.ta1.FontSize = size;
            this.ta0.FontSize = size;
            this.labela4.FontSize = size;
            this.labela3.FontSize = size;
            this.labela2.FontSize = size;
            this.labela1.FontSize = size;
            this.labelxmin.FontSize = size;
            this.labelxmax.FontSize = size;
            this.labelymin.FontSize = size;
            this.labelymax.FontSize = size;
            this.txmin.FontSize = size;
            this.txmax.FontSize = size;
            this.tymin.FontSize = size;
            this.tymax.FontSize = size;

            this.tabcontrol.FontSize = size;

            this.bnCalc.FontSize = size;

        }
        //MITMACHBEISPIELE
        private void LkBeispielScript1_Click(object sender, RoutedEventArgs e)
        {
            // Each sample sets the title, which also becomes the plot caption, then writes the
            // four range boxes and the five coefficient boxes as text. It then runs bnCalc_Click,
            // which parses them exactly like typed input.
            this.Title = "x^4  -5·x³ - 5";
            this.txmin.Text = "-3.0";
            this.txmax.Text = "+6.0";
            this.tymin.Text = "-80.0";
            this.tymax.Text = "+30.0";
            this.ta4.Text = "1";
            this.ta3.Text = "-5";
            this.ta2.Text = "0";
            this.ta1.Text = "0";
            this.ta0.Text = "-5";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript2_Click(object sender, RoutedEventArgs e)
        {
            // With no x³ term but a nonzero x^4 term, the roots of f come from the numeric scan
            // and the limits are -∞ on both sides, because a4 is negative.
            this.Title = "-0.25·x^4  + 3·x² + x -2";
            this.txmin.Text = "-5";
            this.txmax.Text = "+5";
            this.tymin.Text = "-20";
            this.tymax.Text = "+10";
            this.ta4.Text = "-0.25";
            this.ta3.Text = "0";
            this.ta2.Text = "3";
            this.ta1.Text = "1";
            this.ta0.Text = "-2";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript3_Click(object sender, RoutedEventArgs e)
        {
            // 0.5·x²·(x-1)² only touches the axis at 0 and 1, with no sign change. Only the
            // exact-zero checks in nullstellen find these roots.
            this.Title = "0.5·x^4  - x³ + 0.5·x²";
            this.txmin.Text = "-2.0";
            this.txmax.Text = "+3.0";
            this.tymin.Text = "-1.0";
            this.tymax.Text = "+2.0";
            this.ta4.Text = "0.5";
            this.ta3.Text = "-1";
            this.ta2.Text = "0.5";
            this.ta1.Text = "0";
            this.ta0.Text = "0";
            this.bnCalc_Click(null, null);
        }

        private void LkBeispielScript4_Click(object sender, RoutedEventArgs e)
        {
            // This sample is also the one shown at start-up.
            this.Title = "x³ - 4·x² - 3·x + 5";
            this.txmin.Text = "-4.0";
            this.txmax.Text = "+6.0";
            this.tymin.Text = "-20.0";
            this.tymax.Text = "+20.0";
            this.ta4.Text = "0";
            this.ta3.Text = "1";
            this.ta2.Text = "-4";
            this.ta1.Text = "-3";
            this.ta0.Text = "+5";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript5_Click(object sender, RoutedEventArgs e)
        {
            // x² - 4 has only even terms, so calcDatas reports y-axis symmetry. The closed-form
            // solver finds the roots 2 and -2.
            this.Title = "x² - 4";
            this.txmin.Text = "-10.0";
            this.txmax.Text = "+10.0";
            this.tymin.Text = "-5.0";
            this.tymax.Text = "+50.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0";
            this.ta2.Text = "1";
            this.ta1.Text = "0";
            this.ta0.Text = "-4";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript6_Click(object sender, RoutedEventArgs e)
        {
            // x² + 1 has discriminant 0 - 4 = -4, so nullstellenPQ reports that there is no root.
            this.Title = "x² + 1";
            this.txmin.Text = "-10.0";
            this.txmax.Text = "+10.0";
            this.tymin.Text = "-10.0";
            this.tymax.Text = "+50.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0";
            this.ta2.Text = "1";
            this.ta1.Text = "0";
            this.ta0.Text = "1";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript7_Click(object sender, RoutedEventArgs e)
        {
            // Discriminant 36 - 32 = 4, so the roots are (-6 ± 2)/4, which gives -1 and -2.
            this.Title = "2·x² +6·x  + 4";
            this.txmin.Text = "-10.0";
            this.txmax.Text = "+10.0";
            this.tymin.Text = "-5.0";
            this.tymax.Text = "+50.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0";
            this.ta2.Text = "2";
            this.ta1.Text = "6";
            this.ta0.Text = "4";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript8_Click(object sender, RoutedEventArgs e)
        {
            // Discriminant 4 + 16 = 20, so the roots are -1 ± √5. The square root is computed as a
            // double.
            this.Title = "x² + 2·x  - 4";
            this.txmin.Text = "-8.0";
            this.txmax.Text = "+6.0";
            this.tymin.Text = "-5.0";
            this.tymax.Text = "+30.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0";
            this.ta2.Text = "1";
            this.ta1.Text = "2";
            this.ta0.Text = "-4";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript9_Click(object sender, RoutedEventArgs e)
        {
            // With only a3 nonzero, f is odd and calcDatas reports point symmetry. Here f'' = 3·x
            // has the single root 0, which drives the chord test for curvature.
            this.Title = "0.5·x³";
            this.txmin.Text = "-6.0";
            this.txmax.Text = "+6.0";
            this.tymin.Text = "-30.0";
            this.tymax.Text = "+30.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0.5";
            this.ta2.Text = "0";
            this.ta1.Text = "0";
            this.ta0.Text = "0";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript10_Click(object sender, RoutedEventArgs e)
        {
            // Adding the constant 4 removes the point symmetry, while f', f'' and the extrema stay
            // as they are for 0.5·x³.
            this.Title = "0.5·x³ + 4";
            this.txmin.Text = "-6.0";
            this.txmax.Text = "+6.0";
            this.tymin.Text = "-30.0";
            this.tymax.Text = "+30.0";
            this.ta4.Text = "0";
            this.ta3.Text = "0.5";
            this.ta2.Text = "0";
            this.ta1.Text = "0";
            this.ta0.Text = "4";
            this.bnCalc_Click(null, null);
        }
        private void LkBeispielScript11_Click(object sender, RoutedEventArgs e)
        {
            // (x-3)·(x²-4) has the whole-number roots -2, 2 and 3, and the whole-number loop in
            // nullstellen hits each of them exactly.
            this.Title = "x³ - 3·x² - 4·x + 12";
            this.txmin.Text = "-3.0";
            this.txmax.Text = "+5.0";
            this.tymin.Text = "-20.0";
            this.tymax.Text = "+20.0";
            this.ta4.Text = "0";
            this.ta3.Text = "1";
            this.ta2.Text = "-3";
            this.ta1.Text = "-4";
            this.ta0.Text = "12";
            this.bnCalc_Click(null, null);
        }


        //ALL TEXTFIELDS
        private void tTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /* ***********************  CACULATION              *************************************/
        //BUTTON
        private void bnCalc_Click(object sender, RoutedEventArgs e)
        {
            // Drops the text left over from the previous run, because the analysis text is built
            // anew each time.
            this.sb.Clear();

            // Inputs are checked in a fixed order. The first invalid one stops the run with a
            // message and moves focus to that box. Fields parsed before it already hold their new
            // values.
            if (!Check.tryDecimalPosNeg(this.txmin.Text.Trim(), out this.xmin))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Anfangswert ein", "Hinweis");
                this.txmin.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.txmax.Text.Trim(), out this.xmax))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Endwert ein", "Hinweis");
                this.txmax.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.tymin.Text.Trim(), out this.ymin))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Anfangswert ein", "Hinweis");
                this.tymin.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.tymax.Text.Trim(), out this.ymax))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen Endwert ein", "Hinweis");
                this.tymax.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.ta4.Text.Trim(), out this.a4))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen a4 ein", "Hinweis");
                this.ta4.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.ta3.Text.Trim(), out this.a3))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen a3 ein", "Hinweis");
                this.ta3.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.ta2.Text.Trim(), out this.a2))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen a2 ein", "Hinweis");
                this.ta2.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.ta1.Text.Trim(), out this.a1))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen a1 ein", "Hinweis");
                this.ta1.Focus();
                return;
            }
            if (!Check.tryDecimalPosNeg(this.ta0.Text.Trim(), out this.a0))
            {
                Basis.ErrorMsg("Geben Sie bitte einen gültigen a0 ein", "Hinweis");
                this.ta0.Focus();
                return;
            }

            // Must run before the plotting below, because it fills the b, c and d coefficients
            // that the derivative curves use.
            this.calcDatas();
            this.editor.Text = this.sb.ToString();

            this.graph.deleteCoords();
            // round picks only the tick spacing; the range ends stay as entered. For example, x
            // from -4 to 6 spans 10: 10/0.5 = 20 steps is not below 13, but 10/1 = 10 is, so the x
            // step is 1.
            Decimal ysw = 1.0M;
            Decimal xsw = 1.0M;
            round(ref xmin, ref xsw, ref xmax, xmax);
            round(ref ymin, ref ysw, ref ymax, ymax);

            // Title is the window caption, set by a sample or left over from the last one, and it
            // also labels the plot.
            this.graph.setGraphic(Title, "X-Achse", "Y-Achse", xmin, xsw, xmax, ymin, ysw, ymax);
            this.graph.setCoeff1(this.a4, this.a3, this.a2, this.a1, this.a0);

            // Each derivative is drawn only while its menu item is checked, and is removed from
            // the plot otherwise. Its coefficients are computed either way.
            if (this.mnAbleitung1.IsChecked)
                this.graph.setCoeff2(this.b4, this.b3, this.b2, this.b1, this.b0);
            else
                this.graph.deleteCoeff2();

            if (this.mnAbleitung2.IsChecked)
                this.graph.setCoeff3(this.c4, this.c3, this.c2, this.c1, this.c0);
            else
                this.graph.deleteCoeff3();

            if (this.mnAbleitung3.IsChecked)
                this.graph.setCoeff4(this.d4, this.d3, this.d2, this.d1, this.d0);
            else
                this.graph.deleteCoeff4();

            this.graph.setAchseX(Brushes.BlueViolet, 3);
            this.graph.setAchseY(Brushes.BlueViolet, 3);
            // Requests a redraw so the new curves and axes show.
            this.graph.InvalidateVisual();

            // The buffer is reused for the value table, since the analysis text has already been
            // copied to the editor.
            sb.Clear();
            sb.AppendLine("WERTETABELLE" + "\r\n");
            sb.Append(" f(x)  =  ");
            this.printFunction(this.a4, this.a3, this.a2, this.a1, this.a0);
            sb.AppendLine();
            sb.AppendLine("x" + "\t" + "y");
            // The table always covers -10 to 10 in steps of 0.5, which is 41 rows, whatever the
            // plot range. Decimal keeps the 0.5 steps exact, so 10 itself is reached.
            for (Decimal inx = -10; inx <= 10; inx += 0.5M)
            {
                sb.Append(inx.ToString());
                sb.Append("\t");
                sb.AppendLine(this.fx(this.a4, this.a3, this.a2, this.a1, this.a0, inx).ToString("0.000"));
            }
            valuetableEditor.Text = sb.ToString();
        }
        //
        private void printFunction(Decimal a4, Decimal a3, Decimal a2, Decimal a1, Decimal a0)
        {
            // Appends f to sb in readable form. The x^4 term keeps its own sign, each later term
            // gets ' + ' or ' - ' followed by its magnitude, and a coefficient of ±1 is left out.
            // For example, 0, 1, -4, -3, 5 gives ' + x³ - 4·x² - 3·x + 5'. Zero terms are skipped,
            // and only a nonzero a0 ends the line, so callers add their own line break.
            if (a4 != 0)
            {
                if (a4 != 1)
                {
                    sb.Append(a4);
                    sb.Append(" · x^4");
                }
                else
                {
                    sb.Append(" x^4");
                }
            }
            if (a3 != 0)
            {
                if (a3 > 0)
                {
                    sb.Append(" + ");
                    if (a3 != 1)
                    {
                        sb.Append(a3);
                        sb.Append("·x³");
                    }
                    else
                    {
                        sb.Append("x³");
                    }
                }
                else
                {
                    sb.Append(" - ");
                    if (a3 != -1)
                    {
                        sb.Append(-a3);
                        sb.Append("·x³");
                    }
                    else
                    {
                        sb.Append("x³");
                    }
                }
            }
            if (a2 != 0)
            {
                if (a2 > 0)
                {
                    sb.Append(" + ");
                    if (a2 != 1)
                    {
                        sb.Append(a2);
                        sb.Append("·x²");
                    }
                    else
                    {
                        sb.Append("x²");
                    }
                }
                else
                {
                    sb.Append(" - ");
                    if (a2 != -1)
                    {
                        sb.Append(-a2);
                        sb.Append("·x²");
                    }
                    else
                    {
                        sb.Append("x²");
                    }
                }
            }
            if (a1 != 0)
            {
                if (a1 > 0)
                {
                    sb.Append(" + ");
                    if (a1 != 1)
                    {
                        sb.Append(a1);
                        sb.Append("·x");
                    }
                    else
                    {
                        sb.Append("x");
                    }
                }
                else
                {
                    sb.Append(" - ");
                    if (a1 != -1)
                    {
                        sb.Append(-a1);
                        sb.Append("·x");
                    }
                    else
                    {
                        sb.Append("x");
                    }
                }
            }
            if (a0 != 0)
            {
                if (a0 > 0)
                {
                    sb.Append(" + ");
                    sb.AppendLine(a0.ToString());
                }
                else
                {
                    sb.Append(" - ");
                    sb.AppendLine((-a0).ToString());
                }
            }
        }
        //
        private void calcDatas()
        {
            sb.Append(" f(x)  =  ");
            this.printFunction(this.a4, this.a3, this.a2, this.a1, this.a0);
            // Degree two or lower goes to the closed-form solver, and anything with x³ or x^4 goes
            // to the numeric scan. Both solvers print the roots into sb themselves.
            sb.AppendLine();
            /* *********       X^4 + x^3  21.11.1017           ***************/
            if (a4 == 0 && a3 == 0)
                this.nullstellenPQ(a2, a1, a0);
            else
                this.nullstellen(a4, a3, a2, a1, a0);
            sb.AppendLine();
            sb.AppendLine("Schnittstelle mit der Y-Achse");
            // fx at 0 reduces to a0, which is the y intercept.
            Decimal p = fx(a4, a3, a2, a1, a0, 0);
            sb.AppendLine("Schnittpunkt: " + p.ToString("0.0000"));
            /* *********       SYMMETRIE  21.11.1017           ***************/
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("Symmetrie");
            // Symmetric to the y axis when f(-x) = f(x) for every x, that is with no odd terms.
            if (a3 == 0 && a1 == 0)
            {
                sb.AppendLine("  Symmetrie der Y-Achse");
            }
            else
            {
                sb.AppendLine("  Keine Symmetrie der Y-Achse");
            }
            // Point symmetric to the origin when f(-x) = -f(x) for every x, that is with no even terms.
            if (a4 == 0 && a2 == 0 && a0 == 0)
            {
                sb.AppendLine("  Punktsymmetrie des Nullpunkts");
            }
            else
            {
                sb.AppendLine("Keine Punktsymmetrie");
            }
            /* *********       VERHALTEN IM UNENDLICHEN           ***************/
            sb.AppendLine();
            sb.AppendLine("Verhalten im Unendlichen");
            // plus marks an even leading degree. konst marks a function with no x term at all,
            // which includes the all-zero case.
            Boolean plus = false;
            Boolean konst = false;
            // The highest nonzero coefficient decides the limits. An even degree (a4 or a2
            // highest) goes to the same infinity on both sides, an odd degree from one to the
            // other; a negative coefficient turns the infinities over. A constant keeps a0.
            Boolean negativ = (a4 != 0 ? a4 : a3 != 0 ? a3 : a2 != 0 ? a2 : a1) < 0;
            String minf = negativ ? "+∞" : "-∞";
            String pinf = negativ ? "-∞" : "+∞";
            if (a4 != 0)
            {
                plus = true;
            }
            else if (a3 != 0)
            {
                plus = false;
            }
            else if (a2 != 0)
            {
                plus = true;
            }
            else if (a1 != 0)
            {
                plus = false;
            }
            else if (a0 != 0)
            {
                konst = true;
            }
            else
            {
                konst = true;
            }
            // Traced for -0.25·x^4: negativ is true, so pinf holds -∞, and plus is true, so both
            // limits print -∞.
            if (konst)
            {
                sb.AppendLine("  lim x->-∞:  " + a0.ToString());
                sb.AppendLine("  lim x->+∞:  " + a0.ToString());
            }
            else if (plus)
            {
                sb.AppendLine("  lim x->-∞:  " + pinf);
                sb.AppendLine("  lim x->+∞:  " + pinf);
            }
            else
            {
                sb.AppendLine("  lim x->-∞:  " + minf);
                sb.AppendLine("  lim x->+∞:  " + pinf);
            }
            sb.AppendLine();
            /* ***************************************************************/
            this.b4 = 0;
            this.b3 = 4 * this.a4;
            this.b2 = 3 * this.a3;
            this.b1 = 2 * this.a2;
            this.b0 = this.a1;

            // f'' is taken from f' the same way, and is needed here because the extremum test
            // below evaluates f'' before its own section is printed. With b4 zero, c4 and c3 stay
            // zero.
            this.c4 = 0;
            this.c3 = 0;
            this.c2 = 3 * this.b3;
            this.c1 = 2 * this.b2;
            this.c0 = this.b1;

            /* *********       1.  Ableitung           ***************/
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("1. Ableitung");
            sb.Append(" f'(x)  =  ");
            this.printFunction(this.b4, this.b3, this.b2, this.b1, this.b0);
            sb.AppendLine();

            List<Decimal> lA;
            // b4 is always zero, so the closed form applies exactly when a4 is zero. Either solver
            // also prints the roots of f' under this heading.
            if (this.b4 == 0 && this.b3 == 0)
            {
                lA = this.nullstellenPQ(this.b2, this.b1, this.b0);
            }
            else
            {
                lA = this.nullstellen(this.b4, this.b3, this.b2, this.b1, this.b0);
            }
            // The sign of f'' at each root of f' decides: negative means a maximum, positive a
            // minimum, and zero leaves it undecided. For x³ - 4·x² - 3·x + 5, f' = 3·x² - 8·x - 3
            // has roots 3 and -1/3, and f'' = 6·x - 8 gives 10 and -10 there, so 3 is a minimum
            // and -1/3 a maximum.
            foreach (Decimal d in lA)
            {
                Decimal p4 = fx(c4, c3, c2, c1, c0, d);
                if (p4 < 0)
                {
                    sb.Append("Die Nullstelle ");
                    sb.Append(d.ToString("0.000000000"));
                    sb.AppendLine("  ist lokales Maximum");
                }
                else if (p4 > 0)
                {
                    sb.Append("Die Nullstelle ");
                    sb.Append(d.ToString("0.000000000"));
                    sb.AppendLine("  ist lokales Minimum");
                }
                else
                {
                    sb.Append("Die Nullstelle ");
                    sb.Append(d.ToString("0.000000000"));
                    sb.AppendLine("  ist kein Minimum oder Maximum");
                }
            }

            /* *********       2.  Ableitung           ***************/
            this.c4 = 0;
            this.c3 = 0;
            this.c2 = 3 * this.b3;
            this.c1 = 2 * this.b2;
            this.c0 = this.b1;
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("2. Ableitung");
            sb.Append(" f''(x)  =  ");
            this.printFunction(this.c4, this.c3, this.c2, this.c1, this.c0);
            sb.AppendLine();

            List<Decimal> lB;
            // c4 and c3 are always zero at this point, so this always takes the closed-form
            // branch.
            if (this.c4 == 0 && this.c3 == 0)
            {
                lB = this.nullstellenPQ(this.c2, this.c1, this.c0);
            }
            else
            {
                lB = this.nullstellen(this.c4, this.c3, this.c2, this.c1, this.c0);
            }
            // Sorted ascending because the ranges below walk the roots from left to right.
            // nullstellenPQ returns the root with +√ first, which is not always the smaller one.
            lB.Sort();


            // f''' is taken from f''. Only d1 and d0 are needed, because f'' is at most quadratic.
            this.d4 = 0;
            this.d3 = 0;
            this.d2 = 0;
            this.d1 = 2 * this.c2;
            this.d0 = this.c1;
            // A root of f'' counts as an inflection point when f''' is nonzero there. For example,
            // f'' = 6·x - 8 has the root 4/3, and f''' = 6, so it is one.
            foreach (Decimal d in lB)
            {
                Decimal p4 = fx(this.d4, this.d3, this.d2, this.d1, this.d0, d);

                if (p4 == 0)
                {
                    sb.Append("Die Nullstelle ");
                    sb.Append(d.ToString("0.000000000"));
                    sb.AppendLine("  ist KEIN Wendepunkt");
                }
                else
                {
                    sb.Append("Die Nullstelle ");
                    sb.Append(d.ToString("0.000000000"));
                    sb.AppendLine("  ist ein Wendepunkt");
                }
            }
            // Chord test offsets: the chord runs from the inflection point to a point 4 units out,
            // and the curve is compared with the chord halfway, 2 units out.
            Decimal sehnenAbstand = 4;
            Decimal halberSehnenAbstand = 2;

            sb.AppendLine();
            sb.AppendLine("Liste der Konkav- Konvexbereiche");
            // With no inflection point there is a single range. Its curvature is named only when
            // f' has exactly one root, from the sign of f'' there; otherwise only the range is
            // printed.
            if (lB.Count == 0)
            {
                sb.Append("  Bereich: -∞");
                sb.AppendLine(" ->  +∞");
                if (lA.Count == 1)
                {
                    Decimal x1 = lA[0];
                    Decimal y1 = fx(c4, c3, c2, c1, c0, x1);
                    if (y1 < 0)
                    {
                        sb.Append("  Bereich ist konkav");
                    }
                    else if (y1 > 0)
                    {
                        sb.Append("  Bereich ist konvex");
                    }
                    else
                        sb.Append("  Konvex bzw. konkav ist nicht entscheidbar.");
                }
            }
            else if (lB.Count == 1)
            {
                // With one inflection point, each side gets the chord test. Traced for 0.5·x³ with
                // root 0: the left chord from (0, 0) to (-4, -32) has slope 8. At x = -2 the curve
                // gives -4 and the chord -16, so the curve lies above the chord and the left side
                // is concave. On the right, 4 lies below 16, so that side is convex.
                sb.Append("  Bereich: -∞");
                sb.AppendLine("  ->  " + lB[0].ToString("0.0000"));
                Decimal x1 = lB[0];
                Decimal y1 = fx(a4, a3, a2, a1, a0, x1);
                Decimal x11 = lB[0] - sehnenAbstand;
                Decimal y11 = fx(a4, a3, a2, a1, a0, x11);
                Decimal m = (y11 - y1) / (x11 - x1);
                Decimal yn = y1 - m * x1;
                Decimal x2 = lB[0] - halberSehnenAbstand;
                Decimal y2 = fx(a4, a3, a2, a1, a0, x2);
                Decimal yc = m * x2 + yn;
                if (y2 > yc)
                {
                    sb.Append("  Bereich ist konkav");
                }
                else
                {
                    sb.Append("  Bereich ist konvex");
                }

                sb.AppendLine();
                sb.AppendLine();

                sb.Append("  Bereich: " + lB[0].ToString("0.0000"));
                sb.AppendLine(" ->  +∞");
                x1 = lB[0];
                y1 = fx(a4, a3, a2, a1, a0, x1);
                x11 = lB[0] + sehnenAbstand;
                y11 = fx(a4, a3, a2, a1, a0, x11);
                m = (y11 - y1) / (x11 - x1);
                yn = y1 - m * x1;
                x2 = lB[0] + halberSehnenAbstand;
                y2 = fx(a4, a3, a2, a1, a0, x2);
                yc = m * x2 + yn;
                if (y2 < yc)
                {
                    sb.Append("  Bereich ist konvex");
                }
                else
                {
                    sb.Append("  Bereich ist konkav");
                }
                sb.AppendLine();
                sb.AppendLine();
            }
            else
            {
                // With two or more inflection points, only the ranges between consecutive points
                // are listed, without curvature. i + 1 is valid in the first branch because the
                // count is at least two here.
                for (int i = 0; i < lB.Count; i++)
                {
                    if (i == 0)
                    {
                        sb.Append("  Bereich: -∞");
                        sb.AppendLine("  ->  " + lB[i].ToString("0.0000"));
                        sb.Append("  Bereich: " + lB[i].ToString("0.0000"));
                        sb.AppendLine(" ->  " + lB[i + 1].ToString("0.0000"));
                    }
                    else if (i < lB.Count - 1)
                    {
                        sb.Append(" Bereich: " + lB[i].ToString("0.0000"));
                        sb.AppendLine(" ->  " + lB[i + 1].ToString("0.0000"));
                    }
                    else
                    {
                        sb.Append("  Bereich: " + lB[i].ToString("0.0000"));
                        sb.AppendLine(" ->  +∞");
                    }
                }
            }
            sb.AppendLine();
            /* *********       3. Ableitung           ***************/
            this.d4 = 0;
            this.d3 = 0;
            this.d2 = 3 * this.c3;
            this.d1 = 2 * this.c2;
            this.d0 = this.c1;
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("3. Ableitung");
            sb.Append(" f'''(x)  =  ");
            this.printFunction(this.d4, this.d3, this.d2, this.d1, this.d0);
            sb.AppendLine();
        }

        //ABLEITEN
        private Decimal fx(Decimal a4, Decimal a3, Decimal a2, Decimal a1, Decimal a0, Decimal x)
        {
            // Horner form of a4·x^4 + a3·x³ + a2·x² + a1·x + a0, with one multiply and one add per
            // coefficient. For x³ - 4·x² - 3·x + 5 at x = 2: ((1·2 - 4)·2 - 3)·2 + 5 = -9.
            return (((a4 * x + a3) * x + a2) * x + a1) * x + a0;
        }

        /****************** lösung für ax²+bx+ c = 02 ***********************/
        private List<Decimal> nullstellenPQ(Decimal a2, Decimal a1, Decimal a0)
        {
            // Solves a2·x² + a1·x + a0 = 0, prints each root with its y value to sb and returns
            // the roots. The root with +√ comes first.
            List<Decimal> liste = new List<Decimal>();
            // Discriminant. When a2 is zero it equals a1², so the linear case never fails the
            // negative test.
            Decimal x = a1 * a1 - 4 * a2 * a0;
            // A negative discriminant, or a2 and a1 both zero (a constant, including zero itself),
            // yields an empty list.
            if (x < 0 || a2 == 0 && a1 == 0)
            {
                sb.AppendLine("     es gibt KEINE Nullstelle:");
                return liste;
            }

            // The square root goes through double, so the roots carry double rather than Decimal
            // precision.
            Decimal sq = (Decimal)Math.Sqrt((double)x);
            // Linear case: there is one root at -a0/a1. For example, 3·x with a0 = 0 gives 0.
            if (a2 == 0)
            {
                Decimal d = -a0 / a1;
                Decimal y = fx(0, 0, a2, a1, a0, d);
                sb.Append("     EINE Nullstelle:");
                sb.Append(" P: (");
                sb.Append(d.ToString("0.000000000"));
                sb.Append(" / ");
                sb.Append(y.ToString("0.000"));
                sb.Append(" )  ");
                sb.AppendLine();
                liste.Add(d);

                return liste;
            }

            // Both roots from the formula. When sq is zero they coincide, and only one is reported
            // and returned.
            Decimal x1 = (-a1 + sq) / (2 * a2);
            Decimal x2 = (-a1 - sq) / (2 * a2);
            Decimal y1 = fx(0, 0, a2, a1, a0, x1);
            Decimal y2 = fx(0, 0, a2, a1, a0, x2);
            if (sq == 0)
            {
                sb.Append("     EINE Nullstelle:");
                sb.Append(" P: (");
                sb.Append(x1.ToString("0.000000000"));
                sb.Append(" / ");
                sb.Append(y1.ToString("0.000"));
                sb.Append(" )  ");
                sb.AppendLine();
                liste.Add(x1);
                return liste;
            }
            else
            {
                sb.Append("1. Nullstelle:");
                sb.Append(" P1: (");
                sb.Append(x1.ToString("0.000000000"));
                sb.Append(" / ");
                sb.Append(y1.ToString("0.000"));
                sb.AppendLine(" )  ");
                liste.Add(x1);
                sb.Append("2. Nullstelle:");
                sb.Append(" P2: (");
                sb.Append(x2.ToString("0.000000000"));
                sb.Append(" / ");
                sb.Append(y2.ToString("0.000"));
                sb.AppendLine(" )  ");
                sb.AppendLine();
                liste.Add(x2);
                return liste;
            }
        }


        /* *********       X^4 + x^3  21.11.1017           ***************/
        private Boolean checkNullstelle(List<Nullstelle> liste, Decimal x)
        {
            // Returns false when a root within 0.00001 of x is already listed, and true when x is
            // new. nullstellen adds a root only on true.
            foreach (Nullstelle n in liste)
            {
                /* Vorsicht bei Kommastelle erhöhen  27.11.2017 */
                if (Math.Abs(n.x - x) < 0.00001M)
                {
                    return false;
                }
            }
            return true;
        }


        /* *********       X^4                                         ***************/
        private List<Decimal> nullstellen(Decimal a4, Decimal a3, Decimal a2, Decimal a1, Decimal a0)
        {
            // Finds roots numerically, prints them to sb sorted by x, and returns their x values
            // in that order.
            List<Decimal> liste = new List<Decimal>();
            List<Nullstelle> listeN = new List<Nullstelle>();
            Decimal startx;
            Decimal endx;
            // The scan covers at least -20..20, widened to xmin or xmax when the plot range
            // reaches further.
            if(xmin < -20)
            {
                startx = xmin;
            }
            else
            {
                startx = -20;
            }
            if (xmax > 20)
            {
                endx = xmax;
            }
            else
            {
                endx = 20;
            }

            // Exact zeros at the whole numbers -10 through 19 are collected first. A root where
            // the curve only touches the axis has no sign change, so this loop and the y1 == 0
            // test below are the only ways it gets listed.
            for (Decimal d0 = -10; d0 < 20.0M; d0 += 1.0M)
            {
                Decimal y = fx(a4, a3, a2, a1, a0, d0);
                if (y == 0)
                {
                    listeN.Add(new Nullstelle(d0, y));
                }
            }
            Decimal inx = startx;
            Decimal grenz = endx;
            // A step of 0.01 over -20..20 gives 4001 scan points. Decimal adds each step exactly,
            // so the scan lands on whole numbers when startx lies on the 0.01 grid.
            Decimal schrittweite = 0.01M;
            while (inx <= grenz)
            {
                Decimal inl = inx + schrittweite;
                Decimal y1 = fx(a4, a3, a2, a1, a0, inx);
                Decimal y2 = fx(a4, a3, a2, a1, a0, inl);
                // An exact zero at the scan point is kept unless it repeats a root already found,
                // for example by the whole-number loop.
                if (y1 == 0)
                {
                    if (checkNullstelle(listeN, inx))
                        listeN.Add(new Nullstelle(inx, y1));
                }
                else if (y1 > 0 && y2 < 0 || y1 < 0 && y2 > 0)
                {
                    // A strict sign change between inx and inx + 0.01 brackets a root, which
                    // bisection then refines. A zero exactly at inl is not a sign change, but it
                    // is caught as y1 == 0 on the next step.
                    Decimal x = calcNullstelleIntervallHalbierungsVerfahren(a4, a3, a2, a1, a0, inx, inl);
                    Decimal y = fx(a4, a3, a2, a1, a0, x);
                    if (checkNullstelle(listeN, x))
                        listeN.Add(new Nullstelle(x, y, inx, y1, inl, y2));
                }
                inx += schrittweite;
            }
            // Sorts by x through Nullstelle.CompareTo.
            listeN.Sort();
            foreach (Nullstelle n in listeN)
            {
                liste.Add(n.x);
                // Roots found by a sign change also print their bracketing points and values.
                if (n.intervall)
                {
                    sb.Append("Nullstelle:");
                    sb.Append(" P1: (");
                    sb.Append(n.x1.ToString("0.000000000"));
                    sb.Append(" / ");
                    sb.Append(n.y1.ToString("0.000"));
                    sb.Append(" )  ");
                    sb.Append(" P2: (");
                    sb.Append(n.x2.ToString("0.000000000"));
                    sb.Append(" / ");
                    sb.Append(n.y2.ToString("0.000"));
                    sb.AppendLine(" )  ");
                    sb.Append("     Nullstelle:");
                    sb.Append(" P: (");
                    sb.Append(n.x.ToString("0.000000000"));
                    sb.Append(" / ");
                    sb.Append(n.y.ToString("0.0000"));
                    sb.AppendLine(" )  ");
                    sb.AppendLine();
                }
                else
                {
                    sb.Append("     Nullstelle:");
                    sb.Append(" P: (");
                    sb.Append(n.x.ToString("0.000000000"));
                    sb.Append(" / ");
                    sb.Append(n.y.ToString("0.0000"));
                    sb.AppendLine(" )  ");
                    sb.AppendLine();
                }
            }
            return liste;
        }


        /* *********       X^4                     ***************/
        private class Nullstelle : IComparable
        {
            /// <summary>
            /// One root found by nullstellen: its position and the function value there. The value
            /// is exactly zero for a scan hit and only near zero after bisection.
            /// </summary>
            public Decimal x = 0;
            public Decimal y = 0;

            /// <summary>
            /// intervall is true only for a root from a sign change, set by the six-argument
            /// constructor. x1/y1 and x2/y2 then hold the bracket ends and their function values.
            /// </summary>
            public Boolean intervall = false;
            public Decimal x1 = 0;
            public Decimal y1 = 0;
            public Decimal x2 = 0;
            public Decimal y2 = 0;

            public Nullstelle(Decimal x, Decimal y)
            {
                this.x = x;
                this.y = y;
            }

            public Nullstelle(Decimal x, Decimal y, Decimal x1, Decimal y1, Decimal x2, Decimal y2)
            {
                this.x = x;
                this.y = y;
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.intervall = true;
            }

            public int CompareTo(object obj)
            {
                // Used by List.Sort in nullstellen. Roots with equal x fall back to comparing y.
                Nullstelle n = (Nullstelle)obj;
                int c1 = this.x.CompareTo(n.x);
                if (c1 == 0)
                {
                    return this.y.CompareTo(n.y);
                }
                else
                    return c1;
            }
        }

        /* *********       X^4                     ***************/
        private Decimal calcNullstelleIntervallHalbierungsVerfahren(Decimal a4, Decimal a3, Decimal a2, Decimal a1, Decimal a0, Decimal x1, Decimal x2)
        {
            Decimal toleranz = 0.000001M;
            Decimal x3 = (x1 + x2) * 0.5M;
            Decimal y3 = 0;
            Decimal y1 = fx(a4, a3, a2, a1, a0, x1);
            Decimal y2 = fx(a4, a3, a2, a1, a0, x2);
            // Picks which end keeps the negative value. In nullstellen y1 is never zero at this
            // point, so the else branch means f(x1) > 0 and f(x2) < 0.
            if (y1 < 0)
            {
                // Bisection on [x1, x2] where f(x1) < 0 and f(x2) > 0. It stops once the two end
                // values differ by at most 0.000001. The "i > 1000" term can only keep the loop
                // going, so it never caps the number of steps. The result is the last midpoint,
                // which is the middle of [x1, x2] if the loop body never runs.
                for (int i = 0; Math.Abs(y1 - y2) > toleranz || i > 1000; i++)
                {
                    x3 = (x1 + x2) * 0.5M;
                    y3 = fx(a4, a3, a2, a1, a0, x3);
                    if (y3 < 0)
                    {
                        x1 = x3;
                        y1 = y3;
                    }
                    else
                    {
                        x2 = x3;
                        y2 = y3;
                    }
                }
            }
            else
            {
                // Mirror case: a negative midpoint replaces x2 and any other midpoint replaces x1.
                // A midpoint of exactly zero goes to x1 here but to x2 in the first branch.
                for (int i = 0; Math.Abs(y1 - y2) > toleranz || i > 1000; i++)
                {
                    x3 = (x1 + x2) * 0.5M;
                    y3 = fx(a4, a3, a2, a1, a0, x3);
                    if (y3 < 0)
                    {
                        x2 = x3;
                        y2 = y3;
                    }
                    else
                    {
                        x1 = x3;
                        y1 = y3;
                    }
                }
            }
            return x3;
        }

        /* *********       X^3                                         ***************/

        private void round(ref Decimal xa, ref Decimal xsw, ref Decimal xe, Decimal xeOri)
        {
            // Sets xsw to the first spacing from 0.5, 1, 2, 5, 10 that divides xe - xa into fewer
            // than 13 steps, and to 10 otherwise; xa, xe and xeOri are left unchanged. For
            // example, y from -20 to 20 spans 40: 80, 40 and 20 steps are too many, but 40/5 = 8
            // is not, so the step is 5. A span of zero or less takes 0.5.
            Decimal[] am = { 0.5M, 1, 2, 5, 10 };
            for (int i = 0; i < am.Length; i++)
            {
                if ((xe - xa) / am[i] < 13)
                {
                    xsw = am[i];
                    return;
                }
            }
            xsw = 10.0M;
            return;
        }

        /***************************************************************/
        private void mnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Window_Closing, which stores the window position.
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing always goes ahead. The position is passed under the same path and value name
            // that Window_Loaded reads.
            e.Cancel = false;
            Basis.writeWindowPosition2Registry(this, C_REG_ADR + "\\position", "table" + dbtable);
        }
        /**********************************************************/
    }
}
