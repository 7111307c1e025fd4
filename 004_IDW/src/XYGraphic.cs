/*
 * Draws sample points and an interpolated grid of values over a white area and reports mouse
 * positions in data coordinates to an IShowData parent. setList stores the samples and widens
 * their bounds to whole hundreds, and those bounds map data coordinates to pixels and back.
 * setGridValues must come after setList: it computes inverse distance weighted values on a regular
 * grid and splits their range into equal bands, one per registry grid color. OnRender draws the
 * grid dots colored by band, an image stretched over the control, and the samples as crosses with
 * optional value labels. A double-click interpolates the value at the clicked point and passes it
 * to the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IDW
{
    public class XYGraphic : Control
    {
        /// <summary>
        /// Sample points from setList; null until then, which OnRender and the double-click handler
        /// check for.
        /// </summary>
        private List<XYW> coords = null;
        /// <summary>
        /// Bounds widened by setList; together with diffx and diffy they map data coordinates to
        /// pixels.
        /// </summary>
        private double xmin;
        private double ymin;
        private double xmax;
        private double ymax;
        private double diffx;
        private double diffy;
        /// <summary>
        /// Interpolated grid points from setGridValues, cleared by setList until the grid is
        /// computed again.
        /// </summary>
        private List<XYW> listegrid = new List<XYW>();
        private IShowData parent;
        private bool withValues;
        /// <summary>
        /// Last grid step; it stays zero until setGridValues runs, and setGridColors uses it to
        /// tell whether a grid exists to recompute.
        /// </summary>
        double griddx;
        double griddy;
        double minw;
        double maxw;

        Pen penBlack = new Pen(Brushes.Black, 1);
        Pen penBlue = new Pen(Brushes.Blue, 1);
        /// <summary>
        /// brushGrids and penGrids are parallel lists with one entry per color band, indexed like
        /// gridIntervalls.
        /// </summary>
        List<Brush> brushGrids = new List<Brush>();
        List<Pen> penGrids = new List<Pen>();

        /// <summary>
        /// Upper bound of each band in ascending order, one per grid color.
        /// </summary>
        List<double>  gridIntervalls = new List<double>();
        /// <summary>
        /// Power applied to the distance in calcIDW; 2 weights a sample at half the distance four
        /// times as much.
        /// </summary>
        int idwPotenz = 2;


        public XYGraphic(IShowData parent)
        {
            this.parent = parent;
            this.Cursor = Cursors.Cross;
            this.MouseMove += XYGraphic_MouseMove;
            this.MouseDoubleClick += XYGraphic_MouseDoubleClick;
            this.MouseLeave += XYGraphic_MouseLeave;
            this.MouseEnter += XYGraphic_MouseEnter;
            this.MouseLeftButtonUp += XYGraphic_MouseLeftButtonUp;
            setGridColors();

        }

        private void XYGraphic_MouseLeave(object sender, MouseEventArgs e)
        {
            // The pair -1, -1 tells the parent that the pointer has left the graphic.
            parent.setCoords(-1, -1);
        }

        private void XYGraphic_MouseEnter(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition(this);
            // Sends raw pixel coordinates here, unlike the move handler, which converts them to
            // data coordinates.
            parent.setCoords(point.X, point.Y);
        }

        private void XYGraphic_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(this);
            if (coords == null || coords.Count == 0) return;
            // Pixel to data conversion: with xmin 100, diffx 500 and ActualWidth 500, pixel 250
            // gives x 350; y is flipped so that pixel 0 is ymax.
            double x = xmin + point.X * diffx / ActualWidth;
            double y = ymax - point.Y * diffy / ActualHeight; 
            parent.setCoords(x, y);
            double w = calcIDW(x, y);
            parent.setIDW(x, y, w);        
        }

        public void setGridColors()
        {
            penGrids.Clear();
            brushGrids.Clear();
            // The band count must match the one used for gridIntervalls, because drawGridPoint
            // indexes both lists up to Maxgridcolors.
            for (int i = 0; i < IDWregistry.Maxgridcolors; i++)
            {
                penGrids.Add(new Pen(IDWregistry.getGridColors(i), 1));
                brushGrids.Add(IDWregistry.getGridColors(i));
            }
            if (griddx > 0)
            {       
                // Recomputes the thresholds for the new band count and redraws the existing grid.
                setGridValues(griddx, griddy);
                InvalidateVisual();
            }
        }


        // Berechnet die Gitter-Werte und ordnet sie den Farben zu
        // Berechung der Farben:
        // Berechne den Wertebereich zwischen dem größten und kleinsten Wert dividiert durch die Anzahl Schritte
        // die Unteren Werte (in der Tiefe0) erhalten die erste Farbe
        // Die noch höheren Werte (in der Tiefe1) erhalten eine um eine Farbstufe dunkleren Farben usf
        public void setGridValues(double griddx, double griddy)
        {
            // coords must already be set by setList, and griddx and griddy must be positive or the
            // loops never end.
            if (coords.Count == 0) return;
            this.griddx = griddx;
            this.griddy = griddy;
            listegrid.Clear();
            // Both ends are included: x from 100 to 600 in steps of 50 gives 11 columns.
            for (double x = xmin; x <= xmax; x+= griddx)
            {
                for (double y = ymin; y <= ymax; y += griddy)
                {
                    XYW xyw = new XYW(x, y, calcIDW(x,y));
                    listegrid.Add(xyw);
                }
            }
            // The first grid value seeds both minw and maxw.
            minw = -1;
            maxw = -1;
            foreach (XYW xyw in listegrid)
            {
                if (minw == -1)
                {
                    minw = xyw.W;
                    maxw = xyw.W;                
                } else
                {
                    if (xyw.W < minw) minw = xyw.W;
                    if (xyw.W > maxw) maxw = xyw.W;
                }
            }
            // Bands are equal: minw 10, maxw 60 and 5 colors give thresholds 20, 30, 40, 50 and
            // 60.
            double gridz = (maxw - minw) / IDWregistry.Maxgridcolors;
            
            gridIntervalls.Clear();
            for (int i = 0; i < IDWregistry.Maxgridcolors; i++)
            {
                gridIntervalls.Add(minw + gridz * (i + 1));
            }
            

        }


        // x,y ... Matrixkoordinaten
        double calcIDW(double x, double y)
        {
            // With power 2, samples of value 10 at distance 1 and 40 at distance 2 weigh 1 and
            // 0.25, giving (10 + 10) / 1.25 = 16.
            double diff;
            double dist = 0;
            double sumq = 0;
            double sumd = 0;
            foreach (XYW xyw in coords)
            {
                double diffx = x - xyw.X;
                double diffy = y - xyw.Y;
                  
                diff = Math.Sqrt(diffx*diffx + diffy*diffy);
                dist = 1;
                // Raises the distance to idwPotenz; power 0 leaves every weight at 1 and gives the
                // plain mean.
                for (int i = 0; i < idwPotenz; i++)
                {
                    dist *= diff;
                }
                // A sample at distance zero gives its own value.
                if (diff > 0)
                {
                    sumq += xyw.W / dist;
                    sumd += 1 / dist;
                }
                else
                {
                    return xyw.W;
                }
                
            }

            return sumq / sumd;
        }




        //When the mouse is on the graphic
        //send its coords to parent(Main Window) for showing
        private void XYGraphic_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point point = e.GetPosition(this);
            // Same pixel to data mapping as the double-click handler.
            double x = xmin + point.X * diffx / ActualWidth;
            double y = ymax - point.Y * diffy / ActualHeight;

            parent.setCoords(x, y);
        }

        private void XYGraphic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Point point = e.GetPosition(this);
            double x = xmin + point.X * diffx / ActualWidth;
            double y = ymax - point.Y * diffy / ActualHeight;            
            parent.setCoords(x, y);
        }

         public void setList(List<XYW> coords)
        {
            // Any old grid is dropped so it is not drawn against the new bounds.
            listegrid.Clear();
            this.coords = coords;
            xmin = 0;
            xmax = 0;
            ymin = 0;
            ymax = 0;
            bool first = true;
            foreach (XYW xyw in coords)
            {
                if (first)
                {
                    xmin = xyw.X;
                    xmax = xyw.X;
                    ymin = xyw.Y;
                    ymax = xyw.Y;
                    first = false;
                }
                else
                {
                    if (xyw.X < xmin) xmin = xyw.X;
                    if (xyw.X > xmax) xmax = xyw.X;
                    if (xyw.Y < ymin) ymin = xyw.Y;
                    if (xyw.Y > ymax) ymax = xyw.Y;
                }
            }
            // Bounds widen to hundreds: x 130..470 becomes 100..600 and y 130..470 becomes 0..600.
            // xmin rounds down, also below zero. Even one point or an empty list leaves diffx at
            // least 200 and diffy at least 300, so the divisions by them never hit zero.
            xmin = Math.Floor(xmin/ 100) * 100;
            ymin = ((int)(ymin/ 100) -1) * 100;
            xmax = ((int)(xmax/ 100) + 2) * 100;
            ymax = ((int)(ymax/ 100) + 2) * 100;
            diffx = xmax - xmin;
            diffy = ymax - ymin;
        }

        /// <summary>
        /// Takes effect on the next setGridValues or double-click; the current grid is not
        /// recomputed.
        /// </summary>
        public void setIdwPotenz(int idwPotenz)
        {
            this.idwPotenz = idwPotenz;
        }

        /// <summary>
        /// Switches the value labels beside the sample crosses on the next render.
        /// </summary>
        public void WithValues(bool withValues)
        {
            this.withValues = withValues;
        }


        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            Rect rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            dc.DrawRectangle(Brushes.White, penBlack, rect);
          
            if (listegrid.Count > 0)
            {
                foreach (XYW xyw in listegrid)
                {
                    drawGridPoint(dc, xyw.X, xyw.Y, xyw.W);
                }
            }
            // The image is stretched over the whole control, drawn after the grid dots and before
            // the crosses, so it lies between them.
            BitmapImage  bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri("/IDW/Images/cut.png", UriKind.RelativeOrAbsolute);
            bitmap.EndInit();
            dc.DrawImage(bitmap, rect);

            if (coords != null)
            {
                foreach (XYW xyw in coords)
                {
                    // Each label shows the value with one decimal place.
                    drawPoint(dc, xyw.X, xyw.Y, xyw.W.ToString("0.0"));
                }
            }
         }

        void drawGridPoint(DrawingContext dc, double x, double y, double w)
        {

            //Setze die Färbung
            int hue = penGrids.Count - 1;
            for (int i = 0; i < IDWregistry.Maxgridcolors; i++)
            {
                // A value equal to a threshold belongs to the lower band: with thresholds 20, 30,
                // 40, 50, 60, the value 30 gets index 1 and 35 gets index 2.
                if (w <= gridIntervalls[i])
                {
                    hue = i;                    
                    break;
                }
            }
            Pen pen = penGrids[hue];
            Brush cBrush = brushGrids[hue];
                       
            int xi = GOWandleX(x);
            int yi = GOWandleY(y);
            // Filled circle with radius Gridmarkersize in both directions.
            dc.DrawEllipse(cBrush, pen, new Point(xi, yi), IDWregistry.Gridmarkersize, IDWregistry.Gridmarkersize);
        }

        void drawPoint(DrawingContext dc, double x, double y, string value)
        {
            int xi = GOWandleX(x);
            int yi = GOWandleY(y);
            // Draws a cross whose arms reach Markersize pixels each way from the point.
            dc.DrawLine(penBlue, new Point(xi - IDWregistry.Markersize, yi), new Point(xi + IDWregistry.Markersize, yi));
            dc.DrawLine(penBlue, new Point(xi, yi - IDWregistry.Markersize), new Point(xi, yi + IDWregistry.Markersize));

            if (withValues)
            {
                FormattedText formattedText = new FormattedText(value, System.Globalization.CultureInfo.GetCultureInfo("DE-de"), FlowDirection.LeftToRight, new Typeface("Verdana"), IDWregistry.GraphicFont, new SolidColorBrush(Colors.Black));
                // The label starts 3 pixels to the right of the cross center.
                double w = 3;
                dc.DrawText(formattedText, new Point(xi + w, yi));
            }
        }

        int GOWandleX(double x)
        {
            // Data to pixel: with ActualWidth 500, xmin 100 and diffx 500, x 350 gives pixel 250;
            // values left of xmin are clamped to 0.
            double ausdruck = (this.ActualWidth * (x - xmin) / diffx);
            if (ausdruck < 0) ausdruck = 0;
            return (int)(ausdruck);
        }


        int GOWandleY(double y)
        {
            double ausdruck = this.ActualHeight * (y  - ymin) / diffy;
            if (ausdruck < 0) ausdruck = 0;
            // The pixel row is flipped so ymin lies at the bottom edge; values below ymin are
            // clamped to that edge.
            return (int)(this.ActualHeight - ausdruck);

        }
    }

    
}
