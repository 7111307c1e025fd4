/*
 * Plots up to four polynomials of degree at most four and up to five point series on a labelled
 * grid inside a WPF control. setGraphic sets the title, the axis labels and the axis ranges, and
 * it clears all earlier data. After that call, the caller attaches coefficients, point lists, pens
 * and axis pens through the set methods. The outer control and its nested Graphic renderer share
 * the same Gitter and Achse instances, so the layout written in OnRender and the ranges changed
 * from the context-menu dialogs reach the renderer directly. Each render measures margins from a
 * sample label, computes pixels per axis unit, draws the grid and labels, then the zero axes, the
 * functions and the point series. Layout positions count upward from the bottom edge and become
 * WPF screen positions by subtracting them from the control height.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using Border = System.Windows.Controls.Border;
using Grid = System.Windows.Controls.Grid;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using Label = System.Windows.Controls.Label;

using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;        //Storyboard ,DoubleAnimation
using System.Globalization;

namespace Ableitungen
{
    //*****************************************************************************
    // XYGraphic.XYGraphic (XYGraphic)
    //*****************************************************************************
    public class XYGraphic : Control
    {
        /// <summary>
        /// Window passed to the axis-range dialogs opened from the context menu.
        /// </summary>
        private Window owner;
        /// <summary>
        /// Renderer that holds the same gitter, xAchse and yAchse objects as this control. The data
        /// and pen setters below mirror their values into it.
        /// </summary>
        private Graphic graphic;
        /// <summary>
        /// Sample label measured once in the constructor. Its width sets the side margins and its
        /// height sets the top and bottom margins in OnRender.
        /// </summary>
        private FormattedText formattedText;
        private double fontHeight;

        /// <summary>
        /// Point series exactly as handed in by the caller. The same list references go to graphic,
        /// so changes the caller makes to a list show up at the next render. ToString reads coords1
        /// and coords2.
        /// </summary>
        private List<PointXY> coords1;
        private List<PointXY> coords2;
        private List<PointXY> coords3;
        private List<PointXY> coords4;
        private List<PointXY> coords5;

        /// <summary>
        /// Polynomial coefficients: slot i holds the factor of x to the power i. Null means the
        /// function is not drawn.
        /// </summary>
        private decimal[] function1;
        private decimal[] function2;
        private decimal[] function3;
        private decimal[] function4;

        /// <summary>
        /// Pens for the lines y = 0 and x = 0. OnRender draws each line only while its pen is
        /// non-null, and deleteCoords resets both pens to null.
        /// </summary>
        private Pen penAchseXLinie;
        private Pen penAchseYLinie;

        private ContextMenu contextMenu;

        /// <summary>
        /// Pixel layout of the plot area, recomputed at the start of every OnRender.
        /// </summary>
        private Gitter gitter = new Gitter();
        /// <summary>
        /// Axis ranges start with the defaults from the Achse constructor. Both objects are shared
        /// with graphic, so a change made through either class is visible to the other.
        /// </summary>
        private Achse xAchse = new Achse();
        private Achse yAchse = new Achse();

        /// <summary>
        /// Frame pen for the control border.
        /// </summary>
        private Pen penBlack = new Pen(Brushes.Black, 1);
        private Pen penGreen = new Pen(Brushes.Green, 2);
        private Pen penCyan = new Pen(Brushes.Cyan, 2);

        /// <summary>
        /// Series n draws the curve of function n (for n up to 4) and the connecting segments of
        /// coords n with its Linie pen. It draws the crosses of coords n with its Point pen.
        /// </summary>
        private Pen pen1Linie = new Pen(Brushes.Blue, 4);
        private Pen pen1Point = new Pen(Brushes.Blue, 2);
        private Pen pen2Linie = new Pen(Brushes.Red, 3);
        private Pen pen2Point = new Pen(Brushes.Red, 2);
        private Pen pen3Linie = new Pen(Brushes.Green, 3);
        private Pen pen3Point = new Pen(Brushes.DeepPink, 2);
        private Pen pen4Linie = new Pen(Brushes.Cyan, 3);
        private Pen pen4Point = new Pen(Brushes.Green, 2);
        private Pen pen5Linie = new Pen(Brushes.BlueViolet, 5);
        private Pen pen5Point = new Pen(Brushes.BlueViolet, 2);

        public XYGraphic(Window owner)
        {
            this.owner = owner;
            // Graphic keeps references to these same Gitter and Achse objects, so nothing has to
            // be copied when the layout or the ranges change.
            graphic = new Graphic(gitter, xAchse, yAchse);

            // Measures the text "888.88" in 11-point Verdana. The text is only a size sample and
            // is never drawn.
            formattedText = new FormattedText(
                                "888.88",
                                 System.Globalization.CultureInfo.GetCultureInfo("DE-de"),
                                 FlowDirection.LeftToRight, new Typeface("Verdana"),
                                 11, new SolidColorBrush(Colors.Black));
            // OnRender uses three of these heights as the bottom margin and two as the top margin.
            fontHeight = formattedText.Height;
            // The renderer stores this height and uses it for the vertical text offsets of every
            // label, including the 14-point title.
            graphic.setFormattedText(formattedText);

            // Right-click menu with one entry per axis. Each entry opens the range dialog for that
            // axis.
            contextMenu = new ContextMenu();
            var mnItem = new MenuItem();
            mnItem.Header = "X-Achse";
            mnItem.IsTabStop = false;
            mnItem.Click += new RoutedEventHandler(mnAchseX_Click);
            contextMenu.Items.Add(mnItem);

            mnItem = new MenuItem();
            mnItem.Header = "Y-Achse";
            mnItem.IsTabStop = false;
            mnItem.Click += new RoutedEventHandler(mnAchseY_Click);
            contextMenu.Items.Add(mnItem);

            // Assigning the inherited ContextMenu property makes WPF open the menu on a
            // right-click over the control.
            ContextMenu = contextMenu;
        }


        //***************************************************************

        private void mnAchseX_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens preloaded with the current start, step and end of the x axis.
            // ShowDialog blocks until the dialog closes.
            var dlg = new FInputAchse(owner, xAchse.xa, xAchse.xsw, xAchse.xe);
            dlg.ShowDialog();
            // Values are copied back only when Retcode is true. In any other case the axis stays
            // unchanged.
            if (dlg.Retcode == true)
            {
                // The sign of the step is not checked here. drawGitter flips it to match the
                // direction from xa to xe during the next render.
                xAchse.xa = dlg.xa;
                xAchse.xsw = dlg.xsw;
                xAchse.xe = dlg.xe;
                // Schedules OnRender, so the grid, the ticks and every curve are drawn again with
                // the new range.
                InvalidateVisual();
            }
        }
        //***************************************************************
        private void mnAchseY_Click(object sender, RoutedEventArgs e)
        {
            // drawYLines only counts upward, so the y range entered here has to run from a lower
            // start to a higher end with a positive step.
            var dlg = new FInputAchse(owner, yAchse.xa, yAchse.xsw, yAchse.xe);
            dlg.ShowDialog();
            if (dlg.Retcode == true)
            {
                yAchse.xa = dlg.xa;
                yAchse.xsw = dlg.xsw;
                yAchse.xe = dlg.xe;
                InvalidateVisual();
            }
        }

        //***************************************************************

        public void setPenLine1(Brush brush, int size)
        {
            // The pen setters only replace the field and do not invalidate the control, so the new
            // pen appears at the next render.
            pen1Linie = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenPoint1(Brush brush, int size)
        {
            pen1Point = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenLine2(Brush brush, int size)
        {
            pen2Linie = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenPoint2(Brush brush, int size)
        {
            pen2Point = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenLine3(Brush brush, int size)
        {
            pen3Linie = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenPoint3(Brush brush, int size)
        {
            pen3Point = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenLine4(Brush brush, int size)
        {
            pen4Linie = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenPoint4(Brush brush, int size)
        {
            pen4Point = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenLine5(Brush brush, int size)
        {
            pen5Linie = new Pen(brush, size);
        }
        //***************************************************************
        public void setPenPoint5(Brush brush, int size)
        {
            pen5Point = new Pen(brush, size);
        }
        //***************************************************************
        public void setAchseX(Brush brush, int size)
        {
            // The pen is stored in both places: OnRender tests the local field to decide whether
            // to draw, and drawAchseX draws with graphic's copy. Call this after setGraphic,
            // because setGraphic clears both axis pens through deleteCoords.
            penAchseXLinie = new Pen(brush, size);
            graphic.penAchseXLinie = penAchseXLinie;
        }
        //***************************************************************
        public void setAchseY(Brush brush, int size)
        {
            // Same rule as setAchseX: call it after setGraphic, otherwise the line x = 0 is not
            // drawn.
            penAchseYLinie = new Pen(brush, size);
            graphic.penAchseYLinie = penAchseYLinie;
        }


        //***************************************************************

        private void canvas1_MouseLeftButtonDown(object sender,
                                                    System.Windows.Input.
                                                              MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

        }//canvas1_MouseLeftButtonDown

        //*****************************************************************************
        public void setGraphic(string title,
                            string xname, string yname,
                            decimal xa, decimal xsw, decimal xe,
                            decimal ya, decimal ysw, decimal ye)
        {
            // Drawn centred above the plot area by drawGitter.
            gitter.title = title;

            xAchse.bezeichnung = xname;
            yAchse.bezeichnung = yname;

            xAchse.xa = xa;
            xAchse.xsw = xsw;
            xAchse.xe = xe;
            // Recomputes the number of decimal places for the tick labels from the new start, step
            // and end.
            xAchse.setNachkommastellen();

            yAchse.xa = ya;
            yAchse.xsw = ysw;
            yAchse.xe = ye;
            yAchse.setNachkommastellen();

            // Clears all series, functions and axis pens. Any setCoords, setCoeff, setAchseX or
            // setAchseY calls therefore belong after setGraphic.
            deleteCoords();
        }

        //*****************************************************************************
        public void deleteCoords()
        {
            // Nulls every field in both this control and graphic. The linemode values inside
            // graphic and the series pens keep whatever was last set.
            coords1 = null;
            coords2 = null;
            coords3 = null;
            coords4 = null;
            coords5 = null;
            graphic.coords1 = null;
            graphic.coords2 = null;
            graphic.coords3 = null;
            graphic.coords4 = null;
            graphic.coords5 = null;

            function1 = null;
            function2 = null;
            function3 = null;
            function4 = null;

            penAchseXLinie = null;
            penAchseYLinie = null;
            graphic.penAchseXLinie = null;
            graphic.penAchseYLinie = null;
        }



        //*****************************************************************************
        public const int MAXCoeff = 5;
        /// <summary>
        /// Stores a4·x⁴ + a3·x³ + a2·x² + a1·x + a0 as function 1; for x² − 4, pass 0, 0, 1, 0, −4.
        /// </summary>
        public void setCoeff1(decimal a4, decimal a3,
                                     decimal a2, decimal a1,
                                     decimal a0)
        {
            // Each call creates a new array, so a reference held from an earlier call is not
            // changed.
            function1 = new decimal[MAXCoeff];
            for (int i = 0; i < MAXCoeff; i++)
            {
                function1[i] = 0;
            }
            // The slot index equals the power of x, which is the order that the Horner evaluation
            // in fx reads.
            function1[4] = a4;
            function1[3] = a3;
            function1[2] = a2;
            function1[1] = a1;
            function1[0] = a0;
            // OnRender tests graphic's reference but draws with this control's array, so both must
            // point to the same array, as they do here.
            graphic.function1 = function1;
 
        }
        //*****************************************************************************
        public void deleteCoeff1()
        {
            // The function disappears at the next render, because OnRender skips a null array.
            function1 = null;
            graphic.function1 = null;
        }
        //*****************************************************************************
        public void setCoeff2(decimal a4, decimal a3,
                                     decimal a2, decimal a1,
                                     decimal a0)
        {
            // Same layout as setCoeff1. Function 2 is drawn with pen2Linie.
            function2 = new decimal[MAXCoeff];
            for (int i = 0; i < MAXCoeff; i++)
            {
                function2[i] = 0;
            }
            function2[4] = a4;
            function2[3] = a3;
            function2[2] = a2;
            function2[1] = a1;
            function2[0] = a0;
            graphic.function2 = function2;
        }
        //*****************************************************************************
        public void deleteCoeff2()
        {
            // Removes function 2 from both this control and the renderer.
            function2 = null;
            graphic.function2 = null;
        }
        //*****************************************************************************
        public void setCoeff3(decimal a4, decimal a3,
                                     decimal a2, decimal a1,
                                     decimal a0)
        {
            // Same layout as setCoeff1. Function 3 is drawn with pen3Linie.
            function3 = new decimal[MAXCoeff];
            for (int i = 0; i < MAXCoeff; i++)
            {
                function3[i] = 0;
            }
            function3[4] = a4;
            function3[3] = a3;
            function3[2] = a2;
            function3[1] = a1;
            function3[0] = a0;
            graphic.function3 = function3;
        }
        //*****************************************************************************
        public void deleteCoeff3()
        {
            function3 = null;
            graphic.function3 = null;
        }
        //*****************************************************************************
        public void setCoeff4(decimal a4, decimal a3,
                                     decimal a2, decimal a1,
                                     decimal a0)
        {
            // Same layout as setCoeff1. Function 4 is drawn with pen4Linie.
            function4 = new decimal[MAXCoeff];
            for (int i = 0; i < MAXCoeff; i++)
            {
                function4[i] = 0;
            }
            function4[4] = a4;
            function4[3] = a3;
            function4[2] = a2;
            function4[1] = a1;
            function4[0] = a0;
            graphic.function4 = function4;
        }
        //*****************************************************************************
        public void deleteCoeff4()
        {
            function4 = null;
            graphic.function4 = null;
        }



        //*****************************************************************************
        public void setCoords1(List<PointXY> coords, 
                               PointLine linemode=PointLine.Line)
        {
            // Keeps the caller's list reference without copying it. linemode selects connecting
            // segments, crosses, or both for this series.
            this.coords1 = coords;
            graphic.coords1 = coords;
            graphic.linemode1 = linemode;
        }

        //*****************************************************************************
        public void setCoords2(List<PointXY> coords, 
                               PointLine linemode=PointLine.Line)
        {
            // Series 2 is drawn with pen2Linie and pen2Point.
            this.coords2 = coords;
            graphic.coords2 = coords;
            graphic.linemode2 = linemode;
        }

        //*****************************************************************************
        public void setCoords3(List<PointXY> coords, 
                               PointLine linemode=PointLine.Line)
        {
            // Series 3 is drawn with pen3Linie and pen3Point.
            this.coords3 = coords;
            graphic.coords3 = coords;
            graphic.linemode3 = linemode;
        }

        //*****************************************************************************
        public void setCoords4(List<PointXY> coords, 
                               PointLine linemode=PointLine.Line)
        {
            // Series 4 is drawn with pen4Linie and pen4Point.
            this.coords4 = coords;
            graphic.coords4 = coords;
            graphic.linemode4 = linemode;
        }

        //*****************************************************************************
        public void setCoords5(List<PointXY> coords, 
                               PointLine linemode=PointLine.Line)
        {
            // Series 5 has no polynomial slot; it is drawn only from points, with pen5Linie and
            // pen5Point.
            this.coords5 = coords;
            graphic.coords5 = coords;
            graphic.linemode5 = linemode;
        }


        //*****************************************************************************

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // White background with a one-pixel black frame over the whole control. It is drawn
            // before the size check, so even an unlaid-out control gets it.
            Rect r = new Rect(0, 0, ActualWidth, ActualHeight);
            dc.DrawRectangle(Brushes.White, penBlack, r);

            // Before the first layout pass, ActualWidth and ActualHeight are 0, and none of the
            // layout below is computed.
            if ((ActualWidth <= 0) || (ActualHeight <= 0))
            {
                return;
            }
            // The bottom margin of three text heights holds the tick labels and the x-axis label,
            // and the top margin of two holds the title. Example with ActualHeight 400 and
            // fontHeight 13: pixY0 is 39, pixHeight is 335, pixTop is 374, so the plot spans
            // screen y 26 to 361.
            gitter.pixY0 = fontHeight + fontHeight + fontHeight;
            gitter.pixHeight = ActualHeight - gitter.pixY0 - (fontHeight + fontHeight);
            // The left and right margins are each 1.5 times the width of the sample label. This
            // leaves room for the right-aligned y tick labels and the rotated y-axis label.
            gitter.pixX0 = formattedText.Width*1.5d;
            gitter.pixWidth = ActualWidth - gitter.pixX0 - gitter.pixX0;
            gitter.MaxY = ActualHeight;
            gitter.MaxX = ActualWidth;

            // Upper edge of the plot, counted from the bottom. Its screen y is MaxY − pixTop.
            gitter.pixTop = gitter.pixY0 + gitter.pixHeight;

            //*************************************************************
            graphic.setFactors();
            Rect r2 = new Rect(0, 0, Width, Height);
            dc.DrawRectangle(Brushes.Green, penBlack, r2);

            // setFactors must run after the gitter sizes above are set. drawGitter must run before
            // the axes and curves, because it fixes the sign of the x step, and GOWandleX branches
            // on that sign.
            graphic.drawGitter(dc);

            //---------------------------------
            if (penAchseXLinie != null)
            {
                // Drawn only when setAchseX has supplied a pen since the last setGraphic.
                graphic.drawAchseX(dc);
            }

            if (penAchseYLinie != null)
            {
                // Drawn only when setAchseY has supplied a pen since the last setGraphic.
                graphic.drawAchseY(dc);
            }            //---------------------------------

            //*********************************************************************
            if (graphic.function1 != null)
            {
                // Functions are drawn before the point series, so segments and crosses lie on top
                // of the curves.
                graphic.drawCoordsFunction(dc, function1, pen1Linie);
            }
            if (graphic.function2 != null)
            {
                graphic.drawCoordsFunction(dc, function2, pen2Linie);
            }
            if (graphic.function3 != null)
            {
                graphic.drawCoordsFunction(dc, function3, pen3Linie);
            }
            if (graphic.function4 != null)
            {
                graphic.drawCoordsFunction(dc, function4, pen4Linie);
            }

            //*********************************************************************
            if (graphic.linemode1 == PointLine.Line ||
                graphic.linemode1 == PointLine.LinePoint)
            {
               // Line and LinePoint draw connecting segments; Point and LinePoint draw crosses.
               // linemode defaults to Line, so an empty slot still reaches drawCoordsLine, which
               // returns at once on null.
               graphic.drawCoordsLine(dc, coords1,pen1Linie);

            }
            if (graphic.linemode1 == PointLine.Point ||
                graphic.linemode1 == PointLine.LinePoint)
            {
               // Crosses come after the segments, so they stay visible where both are drawn.
               graphic.drawCoordsPoints(dc, coords1, pen1Point);
            
            }
            //*********************************************************************
            if (graphic.linemode2 == PointLine.Line ||
                graphic.linemode2 == PointLine.LinePoint)
            {
               graphic.drawCoordsLine(dc, coords2,pen2Linie);
            }
            if (graphic.linemode2 == PointLine.Point ||
                graphic.linemode2 == PointLine.LinePoint)
            {
               graphic.drawCoordsPoints(dc, coords2, pen2Point);
            }
            //*********************************************************************
            if (graphic.linemode3 == PointLine.Line ||
                graphic.linemode3 == PointLine.LinePoint)
            {
               graphic.drawCoordsLine(dc, coords3,pen3Linie);
            }
            if (graphic.linemode3 == PointLine.Point ||
                graphic.linemode3 == PointLine.LinePoint)
            {
               graphic.drawCoordsPoints(dc, coords3, pen3Point);
            }
            //*********************************************************************
            if (graphic.linemode4 == PointLine.Line ||
                graphic.linemode4 == PointLine.LinePoint)
            {
               graphic.drawCoordsLine(dc, coords4,pen4Linie);
            }
            if (graphic.linemode4 == PointLine.Point ||
                graphic.linemode4 == PointLine.LinePoint)
            {
               graphic.drawCoordsPoints(dc, coords4, pen4Point);
            }
            //*********************************************************************
            if (graphic.linemode5 == PointLine.Line ||
                graphic.linemode5 == PointLine.LinePoint)
            {
               // Series 5 uses the widest default line pen, 5 pixels in BlueViolet.
               graphic.drawCoordsLine(dc, coords5,pen5Linie);
            }
            if (graphic.linemode5 == PointLine.Point ||
                graphic.linemode5 == PointLine.LinePoint)
            {
               graphic.drawCoordsPoints(dc, coords5, pen5Point);
            }

        }//OnRender

        //****************************************************************************

        public override string ToString()
        {
            // Text dump of the axis ranges and of the points of series 1 and 2.
            var content = new StringBuilder();

            // The decimal values are turned into text with the thread's current culture.
            content.AppendLine("Xa: " + xAchse.xa);
            content.AppendLine("Xsw: " + xAchse.xsw);
            content.AppendLine("Xe: " + xAchse.xe);
            content.AppendLine("Ya: " + yAchse.xa);
            content.AppendLine("Ysw: " + yAchse.xsw);
            content.AppendLine("Ye: " + yAchse.xe);
            content.AppendLine("");
            // The "1. Kurve" header is written even when coords1 is null, while "2. Kurve" appears
            // only when coords2 is set. Series 3 to 5 and the functions are not included.
            content.AppendLine("1. Kurve");
            //---------------------------------------------
            if (coords1 != null)
            {
                for (int i = 0; i < coords1.Count; i++)
                {
                    var point = coords1[i];
                    // Each point takes two lines, x[i] and y[i], with i counting from 0.
                    content.AppendLine("x[" + i + "] = " + point.x);
                    content.AppendLine("y[" + i + "] = " + point.y);
                }
            }
            //---------------------------------------------
            if (coords2 != null)
            {
                content.AppendLine("");
                content.AppendLine("2. Kurve");
                for (int i = 0; i < coords2.Count; i++)
                {
                    var point = coords2[i];
                    content.AppendLine("x[" + i + "] = " + point.x);
                    content.AppendLine("y[" + i + "] = " + point.y);
                }
            }
            //---------------------------------------------

            return content.ToString();

        }//ToString
        //*****************************************************************************
        //*****************************************************************************
        private class Graphic
        {
            /// <summary>
            /// Draws the plot in pixels from state the outer control pushes into its public fields.
            /// Gitter holds the pixel layout, the two Achse objects hold the ranges, and setFactors
            /// turns both into scale factors. Every draw method converts axis values through
            /// GOWandleX and GOWandleY, then flips to screen y with MaxY.
            /// </summary>
            private Pen penBlack = new Pen(Brushes.Black, 1);

            /// <summary>
            /// Kept for its Height, which becomes fontheight.
            /// </summary>
            public FormattedText formattedText;
            public double fontheight = 0;
            public Gitter gitter;
            public Achse xAchse;
            public Achse yAchse;

            /// <summary>
            /// Pixels per axis unit for each direction of an axis, recomputed by setFactors on
            /// every render.
            /// </summary>
            private double faktorGowXPlus;
            private double faktorGowXMinus;
            private double faktorGowYPlus;
            private double faktorGowYMinus;

            public List<PointXY> coords1 = null;
            public List<PointXY> coords2 = null;
            public List<PointXY> coords3 = null;
            public List<PointXY> coords4 = null;
            public List<PointXY> coords5 = null;

            public decimal[] function1;
            public decimal[] function2;
            public decimal[] function3;
            public decimal[] function4;

            /// <summary>
            /// Default Line, so a series drawn without an explicit mode gets connecting segments.
            /// </summary>
            public PointLine linemode1 = PointLine.Line;
            public PointLine linemode2 = PointLine.Line;
            public PointLine linemode3 = PointLine.Line;
            public PointLine linemode4 = PointLine.Line;
            public PointLine linemode5 = PointLine.Line;

            /// <summary>
            /// Scratch endpoints reused by every DrawLine call. Point is a struct, so each call
            /// receives its own copy of the values.
            /// </summary>
            private Point p1;
            private Point p2;

            /// <summary>
            /// Assigned by setAchseX and setAchseY and nulled by deleteCoords. drawAchseX and
            /// drawAchseY draw with them.
            /// </summary>
            public Pen penAchseXLinie;
            public Pen penAchseYLinie;

            //*****************************************************************************
            public Graphic(Gitter gitter, Achse xAchse, Achse yAchse)
            {
                // Stores references, not copies, so later layout and range changes made by the
                // outer control are seen here.
                this.gitter = gitter;
                this.xAchse = xAchse;
                this.yAchse = yAchse;
            }//Graphic
            //*****************************************************************************
            public void setFormattedText(FormattedText formattedText)
            {
                this.formattedText = formattedText;
                // Height of the 11-point sample text. All label offsets use it, whatever size the
                // label is drawn in.
                this.fontheight = formattedText.Height;
            }//setFormattedText
            //*****************************************************************************
            public void setFactors()
            {
                // Example: pixWidth 400, xa −10, xe 10 gives 20 pixels per unit for Plus and −20
                // for Minus. The division happens in double after the cast, so xa equal to xe
                // yields an infinite or NaN factor instead of throwing.
                faktorGowXPlus = gitter.pixWidth / (double)(xAchse.xe - xAchse.xa);
                faktorGowXMinus = gitter.pixWidth / (double)(xAchse.xa - xAchse.xe);
                faktorGowYPlus = gitter.pixHeight / (double)(yAchse.xe - yAchse.xa);
                faktorGowYMinus = gitter.pixHeight / (double)(yAchse.xa - yAchse.xe);

            }//setFactors

            //*****************************************************************************

            internal void drawGitter(DrawingContext dc)
            {
                //drawing area for  plot
                Rect r = new Rect(gitter.pixX0, gitter.MaxY-gitter.pixTop,
                                 gitter.pixWidth, gitter.pixHeight);
                // Frame of the plot area with no fill. Its screen top is MaxY − pixTop.
                dc.DrawRectangle(null, penBlack, r);

                //xsw must have a suitable sign
                if (xAchse.xa < xAchse.xe)
                {
                    // Aligns the step with the direction of the range: xa −10, xe 10, step −2
                    // becomes 2, and xa 10, xe −10, step 2 becomes −2. The change is written into
                    // the shared xAchse, so it persists. A zero step is left unchanged.
                    if (xAchse.xsw < 0.0m)
                    {
                        xAchse.xsw = Math.Abs(xAchse.xsw);
                    }
                }
                else
                {
                    if (xAchse.xsw > 0.0m)
                    {
                        xAchse.xsw = -xAchse.xsw;
                    }
                }
                //the x-ticks and x-axis
                if (xAchse.xsw > 0)
                {
                    // A positive step walks the ticks upward. A negative or zero step goes to the
                    // descending loop.
                    drawXLinesPlus(dc);
                }
                else
                {
                    drawXLinesMinus(dc);
                }

                //the y-ticks abd y-axis
                drawYLines(dc);

                //the title of the plot
                drawTextZentr(dc, 14, gitter.pixX0 + gitter.pixWidth * 0.5,
                              20, gitter.title);
                //xaxis label
                drawTextZentr(dc, 11, gitter.pixX0 + (gitter.pixWidth * 0.5),
                              (gitter.MaxY - ((gitter.pixY0 - fontheight - fontheight) - 4)),
                              xAchse.bezeichnung);
                //y-axis label
                drawTextZentrY(dc, 20,
                              (gitter.MaxY - ((gitter.pixY0 - (gitter.pixHeight * 0.5)) - 4)), yAchse.bezeichnung);

            }//drawGitter

            //*****************************************************************************
            internal void drawXLinesPlus(DrawingContext dc)
            {
                // Length in pixels of the tick stubs below the plot's bottom edge.
                int y1 = 5;



                double px;
                double px1;
                bool first = true;
                bool last = false;

                // maxw lies a hundredth of a step beyond xe, so a tick that falls exactly on xe
                // still passes the loop test. Example: xa −10, xe 10, xsw 2 gives maxw 10.02 and
                // eleven ticks from −10 to 10.
                decimal px0 = xAchse.xa;
                decimal maxw = xAchse.xe + xAchse.xsw*0.01m;

                // y0 is the screen y 5 pixels below the plot bottom, and yTop is the plot's top
                // edge. y2 is y0 plus fontheight, and drawTextZentr subtracts fontheight again, so
                // each label starts right under its stub.
                double y0 = gitter.MaxY - (gitter.pixY0 - y1);
                double yTop = gitter.MaxY - (gitter.pixTop);
                double y2 = gitter.MaxY - (gitter.pixY0 - y1 - fontheight);

                while (px0 <= maxw)
                {
                    px = GOWandleX(px0);
                    px1 = gitter.pixX0 + px;

                    // A tick is last when the next step would pass maxw. Example: xa 0, xe 10, xsw
                    // 3 gives maxw 10.03 and ticks 0, 3, 6, 9. At 9, the next value 12 exceeds
                    // 10.03, so tick 9 is drawn and labelled at the right border rather than at
                    // its own position.
                    last = px0 + xAchse.xsw > maxw;

                    // The first tick goes to the left border. This test comes before the last
                    // test, so a range with only one tick puts it on the left.
                    if (first)
                    {
                        p1.X = gitter.pixX0;
                        p1.Y = y0;
                        p2.X = gitter.pixX0;
                        p2.Y = gitter.pixY0;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, gitter.pixX0, y2, 
                                      getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }
                    else if (last)
                    {
                        p1.X = gitter.pixX0 + gitter.pixWidth;
                        p1.Y = y0;
                        p2.X = gitter.pixX0 + gitter.pixWidth;
                        p2.Y = gitter.pixY0;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, gitter.pixX0 + gitter.pixWidth, y2, 
                                      getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }
                    else
                    {
                        // Interior ticks get a full-height grid line from the stub up to the top
                        // edge, with the label centred underneath.
                        p1.X = px1;
                        p1.Y = y0;
                        p2.X = px1;
                        p2.Y = yTop;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, px1, y2, 
                                      getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }

                    // Decimal addition keeps repeated steps exact: ten steps of 0.1 from 0 reach
                    // exactly 1.0, so the tick at xe is not lost to rounding.
                    px0 = px0 + xAchse.xsw;

                    first = false;
                }
            }//drawXLinesPlus
            //*****************************************************************************
            internal void drawXLinesMinus(DrawingContext dc)
            {
                int y1 = 5;

                double px;
                double px1;
                bool first = true;
                bool last = false;

                // Mirror of drawXLinesPlus for a falling range. Example: xa 10, xe −10, xsw −2
                // gives maxw −10.02 and ticks from 10 down to −10.
                decimal px0 = xAchse.xa;
                decimal maxw = xAchse.xe + xAchse.xsw * 0.01m;

                double y0 = gitter.MaxY - (gitter.pixY0 - y1);
                double yTop = gitter.MaxY - (gitter.pixTop);
                double y2 = gitter.MaxY - (gitter.pixY0 - y1 - fontheight);

                while (px0 >= maxw)
                {
                    px = GOWandleX(px0);
                    px1 = gitter.pixX0 + px;
                    // With a negative step, the next tick passes the end when it falls below maxw.
                    last = px0 + xAchse.xsw < maxw; 

                    if (first)
                    {
                        p1.X = gitter.pixX0;
                        p1.Y = y0;
                        p2.X = gitter.pixX0;
                        p2.Y = gitter.pixY0;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, gitter.pixX0, y2,
                                       getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }
                    else if (last)
                    {
                        p1.X = gitter.pixX0 + gitter.pixWidth;
                        p1.Y = y0;
                        p2.X = gitter.pixX0 + gitter.pixWidth;
                        p2.Y = gitter.pixY0;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, gitter.pixX0 + gitter.pixWidth, y2, 
                                      getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }
                    else
                    {
                        p1.X = px1;
                        p1.Y = y0;
                        p2.X = px1;
                        p2.Y = yTop;
                        dc.DrawLine(penBlack, p1, p2);
                        drawTextZentr(dc, 11, px1, y2, 
                                      getNumberWithFormat(px0, xAchse.nachkommastellen));
                    }

                    // Adds the negative step, so px0 moves toward xe.
                    px0 = px0 + xAchse.xsw;

                    first = false;
                }
            }//drawXLinesMinus
            //*****************************************************************************
            private string getNumberWithFormat(decimal x, int nachkommastellen)
            {
                //number as string acording to "Nachkommastellen" of  xa,xe
                switch (nachkommastellen)
                {
                    // Counts from 0 to 5 select that many places, and any other count gets five
                    // places. ToString without a format provider uses the thread's current culture
                    // for the decimal separator and rounds to the chosen number of places.
                    case 0:
                        return x.ToString("0");
                    case 1:
                        return x.ToString("0.0");
                    case 2:
                        return x.ToString("0.00");
                    case 3:
                        return x.ToString("0.000");
                    case 4:
                        return x.ToString("0.0000");
                    case 5:
                        return x.ToString("0.00000");
                    default:
                        return x.ToString("0.00000");
                }

            }//getNumberWithFormat

            //*****************************************************************************
            private void drawTextZentr(DrawingContext dc, int fontsize,
                                       double x, double y, string value)
            {
                // Empty labels, such as an unset title, draw nothing.
                if (value.Length == 0)
                {
                    return;
                }

                // The culture argument only affects text layout. The string itself was already
                // formatted by the caller.
                var text = new FormattedText(value,
                    System.Globalization.CultureInfo.GetCultureInfo("DE-de"),
                                             FlowDirection.LeftToRight,
                                             new Typeface("Verdana"),
                                             fontsize, new SolidColorBrush(Colors.Black));

                double textWidth = text.Width;
                // Centres the text horizontally on x. The given y marks the bottom of the text,
                // because the top-left corner is placed fontheight above it.
                dc.DrawText(text, new Point(x - textWidth * 0.5, y - fontheight));

            }//drawTextZentr

            //*****************************************************************************
            private void drawTextZentrY(DrawingContext dc, 
                                          double x, double y, string value)
            {
                // An empty y-axis label draws nothing.
                if (value.Length == 0)
                {
                    return;
                }

                var text = new FormattedText(value,
                    System.Globalization.CultureInfo.GetCultureInfo("DE-de"),
                                             FlowDirection.LeftToRight,
                                             new Typeface("Verdana"),
                                             11, new SolidColorBrush(Colors.Black));

                double textWidth = text.Width;

                // The label's position comes from its width and gitter.MaxY only. The rotation
                // below moves it to the left edge, centred on the control height.
                double xx = -(textWidth * 0.5) - gitter.MaxY * 0.5;
                double yy = 5;

                // A 270° RotateTransform about the origin maps a point (a, b) to (b, −a), and the
                // text runs upward. With MaxY 400 and a text width of 60, the point (−230, 5)
                // lands at (5, 230), and the label rises to y 170, centred on 200.
                var transform = new RotateTransform(270, 0, 0);
                dc.PushTransform(transform);
                // Drawn while the rotation is pushed. The Pop below removes it, so later drawing
                // is not rotated.
                dc.DrawText(text, new Point(xx, yy));
                //restore normal drawing for other objects
                dc.Pop();

            }//drawTextZentrY


            //*****************************************************************************
            private void drawTextRight(DrawingContext dc, double x, double y,
                                       string value)
            {
                // An empty label draws nothing.
                if (value.Length == 0)
                {
                    return;
                }

                var text = new FormattedText(value,
                    System.Globalization.CultureInfo.GetCultureInfo("DE-de"),
                                             FlowDirection.LeftToRight,
                                             new Typeface("Verdana"),
                                             11, new SolidColorBrush(Colors.Black));

                double textWidth = text.Width;
                // Right-aligned: the text ends at x, and y is its top edge.
                dc.DrawText(text, new Point(x - textWidth, y));

            }//drawTextRight

            //*****************************************************************************
            internal void drawYLines(DrawingContext dc)
            {

                // Length of the tick stubs to the left of the plot.
                double px1 = 5;

                double py;
                double py1;
                bool first = true;
                bool last = false;


                decimal py0 = yAchse.xa;
                // Same tolerance as on the x axis. The loop only counts upward, so it expects ya
                // below ye and a positive step.
                decimal maxw = yAchse.xe + yAchse.xsw * 0.01m;

                // x1 starts the interior grid lines at the stub tip, and x2 is the plot's right
                // edge. x3 is where labels end, 3 pixels left of the stubs. yy2, half a font
                // height, centres each label on its tick.
                double x1 = gitter.pixX0 - px1;
                double x2 = gitter.pixX0 + gitter.pixWidth;

                double x3 = gitter.pixX0 - px1 - 3;
                double yy2 = fontheight * 0.5;

                while (py0 <= maxw)
                {
                    py = GOWandleY(py0);
                    // Converts a tick to screen y. Example: MaxY 400, pixY0 39, pixHeight 335, ya
                    // −5, ye 5 give 33.5 pixels per unit. Value 0 maps to offset 167, truncated
                    // from 167.5, which puts it at screen y 194.
                    py1 = gitter.MaxY - (gitter.pixY0 + py);
                    last = py0 + yAchse.xsw > maxw;

                    // At the bottom and top borders, where the frame already draws a line, only a
                    // short stub is added. Interior ticks get a full-width grid line.
                    if (first)
                    {
                        double y1 = gitter.MaxY - (gitter.pixY0);

                        p1.X = gitter.pixX0 - px1;
                        p1.Y = y1;
                        p2.X = gitter.pixX0;
                        p2.Y = y1;
                        dc.DrawLine(penBlack, p1, p2);
                    }
                    else if (last)
                    {
                        double y1 = gitter.MaxY - (gitter.pixY0 + gitter.pixHeight);
                        p1.X = gitter.pixX0 - px1;
                        p1.Y = y1;
                        p2.X = gitter.pixX0;
                        p2.Y = y1;
                        dc.DrawLine(penBlack, p1, p2);
                    }
                    else
                    {
                        p1.X = x1;
                        p1.Y = py1;
                        p2.X = x2;
                        p2.Y = py1;
                        dc.DrawLine(penBlack, p1, p2);
                    }
                    // Unlike on the x axis, every label sits at its tick's computed height.
                    // Example: ya 0, ye 10, step 3: tick 9 gets its stub at the top border, but
                    // its label stays at the height of 9.
                    drawTextRight(dc, x3, py1 - yy2,
                                  getNumberWithFormat(py0, yAchse.nachkommastellen));

                    // Decimal steps are exact, so the tick on ye is reached without drift.
                    py0 = py0 + yAchse.xsw;

                    first = false;
                }
            }//drawYLines

            //*****************************************************************************

            public void drawAchseX(DrawingContext dc)
            {
                // Draws the line y = 0 across the whole x range. GOWandleY clamps only from below,
                // so with ya 2 the line lies on the bottom border, and with ye below 0 it is drawn
                // above the plot.
                decimal x0 = xAchse.xa;
                decimal x1 = xAchse.xe;

                decimal y0 = 0;
                decimal y1 = 0;

                double px0 = gitter.pixX0 + GOWandleX(x0);
                double py0 = gitter.pixY0 + GOWandleY(y0);

                double px1 = gitter.pixX0 + GOWandleX(x1);
                double py1 = gitter.pixY0 + GOWandleY(y1);

                p1.X = px0;
                p1.Y = gitter.MaxY - py0;
                p2.X = px1;
                p2.Y = gitter.MaxY - py1;

                dc.DrawLine(penAchseXLinie, p1, p2);

            }//drawAchseX
            //*****************************************************************************

            public void drawAchseY(DrawingContext dc)
            {
                // Draws the line x = 0 from ya to ye. An x range that starts right of 0 pins it to
                // the left border through the same clamp in GOWandleX.
                decimal x0 = 0;
                decimal x1 = 0;

                decimal y0 = yAchse.xa;
                decimal y1 = yAchse.xe;

                double px0 = gitter.pixX0 + GOWandleX(x0);
                double py0 = gitter.pixY0 + GOWandleY(y0);

                double px1 = gitter.pixX0 + GOWandleX(x1);
                double py1 = gitter.pixY0 + GOWandleY(y1);

                p1.X = px0;
                p1.Y = gitter.MaxY - py0;
                p2.X = px1;
                p2.Y = gitter.MaxY - py1;

                dc.DrawLine(penAchseYLinie, p1, p2);

            }//drawAchseY

            //*****************************************************************************
            private decimal fx(decimal[] coeff, decimal x)
            {
                // Horner evaluation of a4·x⁴ + … + a0 in decimal. For x² − 4, stored as 0, 0, 1,
                // 0, −4, at x = 3: ((0·3 + 0)·3 + 1)·3 + 0 gives 3, and 3·3 − 4 gives 5.
                return (((coeff[4] * x + coeff[3]) * x + coeff[2]) *
                        x + coeff[1]) * x + coeff[0];
            }//fx
            //*****************************************************************************
            internal void drawCoordsFunction(DrawingContext dc, decimal[] function, 
                                             Pen pen)
            {
                decimal x0 = xAchse.xa;
                double px0;
                double py0;
                double px1;
                double py1;

                // Splits the x range into 1000 steps. xa −10 and xe 10 give dw 0.02.
                decimal dw = (xAchse.xe-xAchse.xa)/1000.0m;

                // The loop runs only when xa is at most xe, and a falling x range draws no curve.
                // The last pass starts at xe, so the final segment reaches one step past it.
                while (x0 <= xAchse.xe)
                {
                    decimal x1 = x0+dw;

                    decimal y0 = fx(function, x0);
                    decimal y1 = fx(function, x1);
                    // A segment is kept only when both ends lie within ya to ye. A curve leaving
                    // the range loses the whole crossing segment instead of being clipped, so it
                    // stops up to one step short of the border.
                    if (y0 >= yAchse.xa && y0 <= yAchse.xe &&
                        y1 >= yAchse.xa && y1 <= yAchse.xe)
                    {
                        px0 = gitter.pixX0 + GOWandleX(x0);
                        py0 = gitter.pixY0 + GOWandleY(y0);

                        px1 = gitter.pixX0 + GOWandleX(x1);
                        py1 = gitter.pixY0 + GOWandleY(y1);

                        p1.X = px0;
                        p1.Y = gitter.MaxY - py0;

                        p2.X = px1;
                        p2.Y = gitter.MaxY - py1;

                        dc.DrawLine(pen, p1, p2);
                    }
                    
                    x0 = x0+dw;
                }
            }//drawCoordsFunction
            //*****************************************************************************

            //*****************************************************************************
            internal void drawCoordsLine(DrawingContext dc, 
                                         List<PointXY> coords, Pen pen)
            {
                if (coords == null)
                {
                    return;
                }
                int cnt = coords.Count;

                // One segment per pair of neighbours, cnt − 1 in all. A list with zero or one
                // point draws nothing.
                for (int i = 0; i < cnt - 1; i++)
                {
                    var p0 = coords[i];
                    var p01 = coords[i + 1];

                    // The explicit double-to-decimal conversion throws OverflowException for NaN,
                    // infinity or values beyond decimal's range, so every point must be finite.
                    // Points outside the axes are not clipped.
                    double px0 = gitter.pixX0 + GOWandleX((decimal)p0.x);
                    double py0 = gitter.pixY0 + GOWandleY((decimal)p0.y);

                    double px1 = gitter.pixX0 + GOWandleX((decimal)p01.x);
                    double py1 = gitter.pixY0 + GOWandleY((decimal)p01.y);

                    p1.X = px0;
                    p1.Y = gitter.MaxY - py0;
                    p2.X = px1;
                    p2.Y = gitter.MaxY - py1;

                    dc.DrawLine(pen, p1, p2);
                }
            }//drawCoordsLine
            //*****************************************************************************
            internal void drawCoordsPoints(DrawingContext dc, 
                                       List<PointXY> coords, Pen pen)
            {
                if (coords == null)
                {
                    return;
                }
                int cnt = coords.Count;

                double px0;
                double py0;
                PointXY p00;
                // Each point becomes a 20 × 20 pixel X made of two diagonals through the point,
                // one rising and one falling.
                int delta = 10;

                for (int i = 0; i < cnt; i++)
                {
                    p00 = coords[i];

                    px0 = gitter.pixX0 + GOWandleX((decimal)p00.x);
                    py0 = gitter.pixY0 + GOWandleY((decimal)p00.y);

                    p1.X = px0 - delta;
                    p1.Y = gitter.MaxY - (py0 - delta);
                    p2.X = px0 + delta;
                    p2.Y = gitter.MaxY - (py0 + delta);
                    dc.DrawLine(pen, p1, p2);

                    p1.X = px0 - delta;
                    p1.Y = gitter.MaxY - (py0 + delta);
                    p2.X = px0 + delta;
                    p2.Y = gitter.MaxY - (py0 - delta);
                    dc.DrawLine(pen, p1, p2);
                }

            }//drawCoordsPoints

            //*****************************************************************************
            private double GOWandleX(decimal x)
            {
                //Gitter Ordinaten Wert --> Pixel Abstand
                double pix;
                double result = 0;
                // Both branches compute pixWidth·(x − xa)/(xe − xa), so the xa end sits at the
                // left border whichever way the axis runs. Example with pixWidth 400: for xa −10,
                // xe 10, x 3 the offset is 20·13 = 260; for xa 10, xe −10, x 3 it is 20·7 = 140.
                if (xAchse.xsw > 0)
                {
                    pix = faktorGowXPlus * (double)(x - xAchse.xa);
                    // Clamps only on the low side. Values before xa pin to offset 0, while values
                    // past xe are not limited and map beyond pixWidth.
                    if (pix < 0)
                    {
                        pix = 0;
                    }
                    result = pix;
                }
                else
                {
                    pix = faktorGowXMinus * (double)(xAchse.xa - x);
                    if (pix < 0)
                    {
                        pix = 0;
                    }
                    result = pix;
                }
                // The int cast truncates toward zero, so offsets are whole pixels: 260.8 becomes
                // 260.
                return (int)result;
            }//GOWandleX
            //*****************************************************************************

            private double GOWandleY(decimal y)
            {
                //Gitter Ordinaten Wert --> Pixel Ordinate
                double pix;
                double result = 0;
                // Same mapping for y, as an offset upward from the plot's bottom edge. Callers add
                // pixY0 and subtract the sum from MaxY to get screen y.
                if (yAchse.xsw > 0)
                {
                    pix = faktorGowYPlus * (double)(y - yAchse.xa);
                    if (pix < 0)
                    {
                        pix = 0;
                    }
                    result = pix;
                }
                else
                {
                    pix = faktorGowYMinus * (double)(yAchse.xa - y);
                    if (pix < 0)
                    {
                        pix = 0;
                    }
                    result = pix;
                }
                return (int)result;

            }//GOWandleY


        }//Graphic

        //****************************************************************************
        private class Gitter
        {
            /// <summary>
            /// Layout of the plot in pixels, with vertical values counted upward from the control's
            /// bottom edge. MaxY is the control height used to flip them to screen y. pixX0 and
            /// pixY0 are the left and bottom margins, and pixTop is the plot's upper edge.
            /// </summary>
            public double MaxY;
            public double MaxX;
            public double pixWidth;
            public double pixHeight;
            public double pixX0;
            public double pixY0;
            public double pixTop;
            /// <summary>
            /// Plot title, drawn centred at the top. An empty title draws nothing.
            /// </summary>
            public string title = "";

            //*****************************************************************************
            public Gitter()
            {

            }//Gitter
        } //class Gitter
        //****************************************************************************

        public class PointXY
        {
            /// <summary>
            /// Point in axis units. The values are converted to decimal only when they are drawn.
            /// </summary>
            public double x;
            public double y;

            public PointXY(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }
        //****************************************************************************
        public enum PointLine
        {
            /// <summary>
            /// Line draws segments between consecutive points, Point draws crosses only, and
            /// LinePoint draws both.
            /// </summary>
            Line,
            Point,
            LinePoint
        }
        //****************************************************************************
        private class Achse
        {
            /// <summary>
            /// One axis range: xa is the start, xsw the step between ticks, and xe the end. The
            /// same class serves the y axis. The defaults give −10 to 10 in steps of 2.
            /// </summary>
            public decimal xa;
            public decimal xsw;
            public decimal xe;

            /// <summary>
            /// Number of decimal places getNumberWithFormat uses for this axis's tick labels.
            /// setNachkommastellen sets it.
            /// </summary>
            public int nachkommastellen;
            public int ticks;
            /// <summary>
            /// Axis caption: below the plot for x, rotated at the left edge for y.
            /// </summary>
            public string bezeichnung = "";

            //*****************************************************************************
            public Achse()
            {
                xa = -10.0m;
                xsw = 2;
                xe = 10;
                nachkommastellen = 0;
                ticks = 4;
            }
            //*****************************************************************************
            public void setNachkommastellen()
            {
                // Holds the largest number of places found so far. −1 means no value has matched
                // yet.
                int cnt = -1;
                decimal digit;

                // For each of xa, xsw and xe, finds the smallest i from 0 to 4 for which
                // formatting the value with i places and parsing it back returns the same value.
                // Example: xa −1.5 matches at 1 and xsw 0.25 at 2, since one place cannot give
                // 0.25; xe 2 matches at 0. The result is 2.
                string sp = "0.";
                for (int i = 0; i < 5; i++)
                {
                    // Formatting and Parse both use the current culture, so the round trip stays
                    // consistent. The format "0." with no digit after the point yields a whole
                    // number.
                    digit = Decimal.Parse(xa.ToString(sp));
                    if (xa == digit)
                    {
                        // Either branch ends the search at the first i that round-trips. A smaller
                        // count than the current cnt leaves cnt unchanged.
                        if (i > cnt)
                        {
                            cnt = i;
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                    else
                    {
                        sp = sp + "0";
                    }
                }

                sp = "0.";
                for (int i = 0; i < 5; i++)
                {
                    // Same search for the step.
                    digit = Decimal.Parse(xsw.ToString(sp));
                    if (xsw == digit)
                    {
                        if (i > cnt)
                        {
                            cnt = i;
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                    else
                    {
                        sp = sp + "0";
                    }
                }
                sp = "0.";
                for (int i = 0; i < 5; i++)
                {
                    // Same search for the end value.
                    digit = Decimal.Parse(xe.ToString(sp));
                    if (xe == digit)
                    {
                        if (i > cnt)
                        {
                            cnt = i;
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                    else
                    {
                        sp = sp + "0";
                    }
                }

                // cnt stays −1 only when none of the three values round-trips within four places;
                // labels then use three places. If any value matched, values needing five or more
                // places do not raise the count.
                if (cnt==-1)
                {
                    nachkommastellen = 3;
                }
                else
                {
                    nachkommastellen = cnt;
                }
                //---------------------------------------------------------
            }//setNachkommastellen

        }//Achse
        //****************************************************************************

    }//XYGraphic
}
