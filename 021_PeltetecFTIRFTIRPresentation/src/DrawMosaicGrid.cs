using System.Drawing;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Draws a white cell grid and its outline inside a box given in window coordinates. Call
    /// Rescale to keep the box in step with the window size.
    /// </summary>
    public class DrawMosaicGrid
    {
        private readonly Pen _gridPen1 = new Pen(Color.White, 1.0F);
        private double _cellSeparatorIntervalX;
        private double _cellSeparatorIntervalY;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DrawMosaicGrid()
        {
            // Clear sets the defaults, so a new grid starts disabled with a zero-size box.
            Clear();
        }

        /// <summary>
        /// Returns true if mosaic grid drawing is enabled, false otherwise.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// X axis cell count.
        /// </summary>
        public int CellCountX { get; set; }

        /// <summary>
        /// Y axis cell count.
        /// </summary>
        public int CellCountY { get; set; }

        /// <summary>
        /// X axis size of panel containing grid (in graph window coordinates).
        /// Actually, X + XOFFSET = right side of panel, where XOFFSET is last
        /// pixel reserved for X axis label from left edge window area.
        /// </summary>
        public double GridBoxSizeX { get; set; }

        /// <summary>
        /// Y axis size of panel containing grid (in graph window coordinates).
        /// Actually, Y + YOFFSET = bottom of panel, where YOFFSET is last
        /// pixel reserved for Y axis label from bottom edge of window area.
        /// </summary>
        public double GridBoxSizeY { get; set; }

        /// <summary>
        /// X coordinate of top left corner of grid drawing panel.
        /// </summary>
        public double GridBoxTopX { get; set; }

        /// <summary>
        /// Y coordinate of top left corner of grid drawing panel.
        /// </summary>
        public double GridBoxTopY { get; set; }

        /// <summary>
        /// Clear all settings and drawing.
        /// </summary>
        public void Clear()
        {
            Enabled = false;
            // The separator intervals are not reset here. They are recomputed only when a count is
            // above 1.
            CellCountX = 0;
            CellCountY = 0;
            GridBoxSizeX = 0;
            GridBoxSizeY = 0;
            GridBoxTopX = 0;
            GridBoxTopY = 0;
        }

        /// <summary>
        /// Returns coordinates of top left corner of grid box.
        /// </summary>
        private PointF TopLeft()
        {
            return new PointF((float) GridBoxTopX, (float) GridBoxTopY);
        }

        /// <summary>
        /// Returns coordinates of top right corner of grid box.
        /// </summary>
        private PointF TopRight()
        {
            return new PointF((float) (GridBoxTopX + GridBoxSizeX),
                              (float) GridBoxTopY);
        }

        /// <summary>
        /// Returns coordinates of bottom left corner of grid box.
        /// </summary>
        private PointF BottomLeft()
        {
            return new PointF((float) GridBoxTopX,
                              (float) (GridBoxTopY + GridBoxSizeY));
        }

        /// <summary>
        /// Returns coordinates of bottom right corner of grid box.
        /// </summary>
        private PointF BottomRight()
        {
            return new PointF((float) (GridBoxTopX + GridBoxSizeX),
                              (float) (GridBoxTopY + GridBoxSizeY)
                );
        }

        /// <summary>
        /// Returns coordinates of left end of divider line between cells of grid box.
        /// </summary>
        private PointF CellSeparatorLeftX(int index)
        {
            // (-1, -1) is returned for an index past the last divider. DrawGrid still draws with
            // it, so the extra last line runs between two identical points.
            var point = new PointF(-1, -1);

            // A grid of N cells has N-1 dividers, at indices 0 to N-2.
            if (index < (CellCountX - 1))
            {
                // Divider i sits at top + (i+1)·interval. For example, width 300 with 3 cells puts
                // dividers at x+100 and x+200.
                point = new PointF((float) GridBoxTopX +
                                   (index + 1)*(float) _cellSeparatorIntervalX,
                                   (float) GridBoxTopY);
            }
            return point;
        }

        /// <summary>
        /// Returns coordinates of right end of divider line between cells of grid box.
        /// </summary>
        private PointF CellSeparatorRightX(int index)
        {
            var point = new PointF(-1, -1);

            if (index < (CellCountX - 1))
            {
                point = new PointF((float) GridBoxTopX +
                                   (index + 1)*(float) _cellSeparatorIntervalX,
                                   (float) GridBoxTopY + (float) GridBoxSizeY);
            }
            return point;
        }

        /// <summary>
        /// Returns coordinates of top end of divider line between cells of grid box.
        /// </summary>
        private PointF CellSeparatorTopY(int index)
        {
            var point = new PointF(-1, -1);

            if (index < (CellCountY - 1))
            {
                // The Y dividers run horizontally, from the left edge of the box to its right
                // edge.
                point = new PointF((float) GridBoxTopX,
                                   (float)
                                   GridBoxTopY +
                                   (index + 1)*
                                   (float) _cellSeparatorIntervalY);
            }
            return point;
        }

        /// <summary>
        /// Returns coordinates of bottom end of divider line between cells of grid box.
        /// </summary>
        private PointF CellSeparatorBottomY(int index)
        {
            var point = new PointF(-1, -1);

            if (index < (CellCountY - 1))
            {
                point = new PointF((float) (GridBoxTopX +
                                            (float) GridBoxSizeX),
                                   (float)
                                   GridBoxTopY +
                                   (index + 1)*
                                   (float) _cellSeparatorIntervalY);
            }
            return point;
        }

        /// <summary>
        /// Draws a line from one point (x) to a second point (y).
        /// </summary>
        private void DrawLine(Graphics g, PointF x, PointF y)
        {
            g.DrawLine(_gridPen1, x, y);
        }

        /// <summary>
        /// Draws all the lines required to display entire grid.
        /// </summary>
        public void DrawGrid(Graphics g)
        {
            // The interval is updated only when there is more than one cell, so a count of 0 or 1
            // keeps the old interval but draws no dividers.
            if (CellCountX > 1)
                _cellSeparatorIntervalX = GridBoxSizeX/CellCountX;

            if (CellCountY > 1)
                _cellSeparatorIntervalY = GridBoxSizeY/CellCountY;

            // First, draw dividers between the cells
            //  in the X axis.
            if (CellCountX > 1)
            {
                // The loop runs to CellCountX, one more than there are dividers. The last call
                // draws from (-1, -1) to (-1, -1).
                for (int i = 0; i < CellCountX; i++)
                {
                    DrawLine(g, CellSeparatorLeftX(i), CellSeparatorRightX(i));
                }
            }

            // Second, draw dividers between the cells
            //  in the Y axis.
            if (CellCountY > 1)
            {
                for (int i = 0; i < CellCountY; i++)
                {
                    DrawLine(g, CellSeparatorTopY(i), CellSeparatorBottomY(i));
                }
            }

            // Third, draw an outline box around the grid area.
            DrawLine(g, TopLeft(), TopRight());
            DrawLine(g, TopRight(), BottomRight());
            DrawLine(g, BottomRight(), BottomLeft());
            DrawLine(g, BottomLeft(), TopLeft());
        }

        /// <summary>
        /// Rescales the chart box grid dimensions when window size changes.
        /// </summary>
        public void Rescale(double scaleX, double scaleY)
        {
            // Scales the position and the size together. The intervals are recomputed on the next
            // DrawGrid.
            GridBoxTopX *= scaleX;
            GridBoxTopY *= scaleY;
            GridBoxSizeX *= scaleX;
            GridBoxSizeY *= scaleY;
        }
    }
}
