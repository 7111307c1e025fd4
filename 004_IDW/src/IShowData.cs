namespace IDW
{
    /// <summary>
    /// The window that shows what XYGraphic reports: the mouse position and the estimate there.
    /// </summary>
    public interface IShowData
    {
        void setCoords(double x, double y);
        void setIDW(double x, double y, double w);
    }
}
