using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Collections.Generic;

namespace LCARS_Terminal
{
    //#######################################################################################
    //### Class:       LCARS_Terminal.LCARSGraph
    //### Description: Definition of the LCARSGraph class.
    //#######################################################################################
    public partial class LCARSGraph : UserControl
    {
        //###################################################################################
        //### Variables
        //###################################################################################
        #region Variables
        private bool allowUpdate;              // control of diagram updates (gridlines and line path)
        private int columns;                   // number of gridlog columns
        private int columnGroup;               // grouping number of the gridlog columns
        private int lines;                     // number of lines to be drawn in diagram
        private int rows;                      // number of gridlog rows
        private int valueMax = 60;             // maximum number of valuepairs per line
        private double scaleMin;               // user defined scale minimum of the diagram y axis
        private double scaleMax;                // user defined scale maximum of the diagram y axis
        private Brush labelBrush;              // default label brush
        private Brush lineBrush;               // default line brush
        private List<LineData> lineList;       // datalist with line structures, path segments, etc
        private Thickness labelmargin;         // margin of diagram labels

        #region Properties only locally used
        public double ActualScaleMin { get; private set; }      // delta of diagram y axis depending on all lines
        public double ActualScaleMax { get; private set; }      // delta of diagram y axis depending on all lines
        #endregion Properties only locally used
        #endregion Variables

        //###################################################################################
        //### Functions
        //###################################################################################
        #region Functions
        //---------------------------------------------------------------------------------------------
        // Initialize the graph element.
        //
        public LCARSGraph ()
        {
            allowUpdate = false;
            columns = 8;
            columnGroup = 1;
            lines = 0;
            rows = 3;
            scaleMin = double.NaN;
            scaleMax = double.NaN;

            labelBrush = new SolidColorBrush(Colors.White);
            lineBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CA92FE")) { Opacity = 0.7 };

            lineList = new List<LineData>();

            InitializeComponent();
            updateView();
        }//LCARSGraph
        
        //---------------------------------------------------------------------------------------------
        // Internally used function to fill missing scale values for min and max.
        //
        private void calcMinMax()
        {
            // The start values are the extremes of double, so the first sample seen sets both. If
            // no samples exist, delta is huge rather than zero.
            double tmpMin = double.MaxValue;
            double tmpMax = double.MinValue;
            LineData linedata;

            for (int iLine = 0; iLine < lines; iLine++)
            {
                linedata = lineList[iLine];
                for (int iVal = 0; iVal < linedata.valueUsed; iVal++)
                {
                    double val = linedata.valueList[iVal];
                    if (val < tmpMin) tmpMin = val;
                    if (val > tmpMax) tmpMax = val;
                }
            }
            // The automatic scale is always symmetric around zero and sized by the largest
            // magnitude: samples from -3 to 8 give a range of -8..8. A bound set by the user stays.
            double delta = Math.Max(Math.Abs(tmpMax), Math.Abs(tmpMin));
            // An all-zero set of data would make the min and max equal and divide by zero in
            // updatePath, so it falls back to ±100.
            if (delta.Equals(0)) delta = 100; // zero scale not allowed
            if (scaleMin.Equals(double.NaN)) ActualScaleMin = -delta;
            if (scaleMax.Equals(double.NaN)) ActualScaleMax = delta;
        }//calcMinMax

        //---------------------------------------------------------------------------------------------
        // Internally used function to create a gradient from color to transparent depending on used values.
        //
        private LinearGradientBrush getGradient(LineData data, bool fading, System.Windows.Media.Color pathColor)
        {
            LinearGradientBrush gradient = new LinearGradientBrush();
            gradient.StartPoint = new Point(0, 0.5);
            gradient.EndPoint = new Point(1, 0.5);
            // With an integer valueMax of 60 the split is (59)/2 = 29. Up to that index the fresh
            // data covers less than half of the width.
            if (data.valueIdx <= (valueMax - 1) / 2)
            {
                // line is filling from left to right
                if (!fading)
                {
                    gradient.GradientStops.Add(new GradientStop(pathColor, 0));             // stops to seperate path with zero alpha region
                    gradient.GradientStops.Add(new GradientStop(pathColor, 1));
                }
                else
                {
                    gradient.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Transparent, 0));             // stops to seperate path with zero alpha region
                    // The offset is 29.5/(59 - idx); at idx 0 it is 0.5, and it reaches 1 at idx
                    // 29.5. The older path fades in over the left part and is fully opaque on the
                    // rest.
                    gradient.GradientStops.Add(new GradientStop(pathColor, ((valueMax - 1) / 2d) / (valueMax - 1 - data.valueIdx)));             // path color is full visible on second half of rule
                    gradient.GradientStops.Add(new GradientStop(pathColor, 1));            // second stop to emphasize seperation
                }
            }
            else
            {
                // line is at right side
                System.Windows.Media.Color changingColor = new System.Windows.Media.Color();
                changingColor.R = data.color.R;
                changingColor.G = data.color.G;
                changingColor.B = data.color.B;
                // The fade runs over half the width from the write index, so at the right edge the
                // alpha is (59 - idx)/29.5 of full: about 251 at idx 30, falling to 0 at idx 59.
                changingColor.A = (byte)Math.Round((1 - ((data.valueIdx - 0.5 * (valueMax - 1)) / (valueMax - 1))*2)*255);

                if (!fading)
                {
                    gradient.GradientStops.Add(new GradientStop(changingColor, 0));        // stops to seperate path with fading alpha region
                    // The opaque stop sits at (idx - 29.5)/valueUsed along the path, so the
                    // leading part fades from changingColor up to full colour.
                    gradient.GradientStops.Add(new GradientStop(pathColor, (data.valueIdx - 0.5 * (valueMax-1)) / data.valueUsed));
                    gradient.GradientStops.Add(new GradientStop(pathColor, 1));
                }
                else
                {
                    // gradient for previous path
                    gradient.GradientStops.Add(new GradientStop(System.Windows.Media.Colors.Transparent, 0));             // stops to seperate path with zero alpha region
                    gradient.GradientStops.Add(new GradientStop(changingColor, 1));
                }
            }
            return gradient;
        }//getGradient

        //---------------------------------------------------------------------------------------------
        // Internally used function to update the line path data of the diagram.
        //
        private void updatePath()
        {
            // if more lines are requested than available, add additional path data
            while (lines > lineList.Count)
            {
                // add new data figure
                LineData data = new LineData();
                data.color = System.Windows.Media.Colors.White;
                data.valueList = new double[valueMax];
                data.valueIdx = -1;
                data.valueUsed = 0;

                data.newPath = new System.Windows.Shapes.Path();
                data.newPath.ClipToBounds = true;
                data.newPath.StrokeLineJoin = PenLineJoin.Round;
                data.newPath.StrokeThickness = 5;
                gridPaths.Children.Add(data.newPath);

                data.prevPath = new System.Windows.Shapes.Path();
                data.prevPath.ClipToBounds = true;
                data.prevPath.StrokeLineJoin = PenLineJoin.Round;
                data.prevPath.StrokeThickness = 5;
                gridPaths.Children.Add(data.prevPath);

                lineList.Add(data);
            }

            // to many lines?
            while (lines < lineList.Count)
            {
                // remove last figure
                LineData data = lineList[lines];
                gridPaths.Children.Remove(data.newPath);
                gridPaths.Children.Remove(data.prevPath);
                lineList.Remove(data);
            }

            // draw all lines anew from valueList
            for (int iLine = 0; iLine < lines; iLine++)
            {
                LineData data = lineList[iLine];
                // A line needs at least two samples to form a segment; with fewer it keeps
                // whatever geometry it had before.
                if (data.valueUsed < 2) continue;   // nothing to update

                // define needed pathfigures
                PathFigure prevFigure = new PathFigure();       // overlaying figure in case of used valueMax
                PathFigure newFigure = new PathFigure();        // first figure
                PathGeometry prevGeometry = new PathGeometry(); // overlaying geometry
                PathGeometry newGeometry = new PathGeometry();  // first geometry

                Point segItem = new Point();                    // the needed single path segment
                // The area is measured on gridLines because gridPaths shares its column and size.
                // Before layout this is 0, so every point collapses to the origin until Resize is
                // called.
                double width = gridLines.ActualWidth;           // width of the diagram display area
                double height = gridLines.ActualHeight;         // height of the diagram display area
                // The width is split into valueMax-1 gaps, so with 60 values sample i sits at i/59
                // of the width.
                double deltaX = width / (valueMax - 1);         // delta for the next x pixel item position

                // calculate needed path segments
                segItem.X= 0;   // all new/prev figures start at 0 x-coordinate
                // Values are mapped into 2.5%..97.5% of the height, so a value at the scale
                // minimum sits at 0.975*height and one at the maximum at 0.025*height. A 5 px
                // stroke at the edge therefore stays inside the clip. The y axis grows downward,
                // hence 0.975 minus.
                segItem.Y = height * (0.975 - (0.95 * (data.valueList[0] - ActualScaleMin) / (ActualScaleMax - ActualScaleMin)));
                newFigure.StartPoint = segItem;

                if (data.valueUsed == valueMax)
                {
                    // this means we have to use newFigure and prevFigure
                    double previousInterpol = (data.valueList[(data.valueIdx + 1) % valueMax] - ActualScaleMin) / (ActualScaleMax - ActualScaleMin);
                    segItem.X = data.valueIdx * deltaX;
                    segItem.Y = height*(0.975 - (0.95 * previousInterpol));
                    prevFigure.StartPoint = segItem;
                }

                // Points up to valueIdx were written in the current pass and go into the leading
                // figure. Points after it are left from the previous pass and go into the trailing
                // figure; that figure only gets a geometry once the buffer is full.
                for (int iPt = 1; iPt < data.valueUsed; iPt++)
                {
                    if (iPt <= data.valueIdx)
                    {
                        segItem.X = iPt * deltaX;
                        segItem.Y = height*(0.975 - (0.95 * (data.valueList[iPt] - ActualScaleMin) / (ActualScaleMax - ActualScaleMin)));
                        newFigure.Segments.Add(new LineSegment(segItem, true));   // add all to segment list in the first figure
                    }
                    else
                    {
                        segItem.X = iPt * deltaX;
                        segItem.Y = height*(0.975 - (0.95 * (data.valueList[iPt] - ActualScaleMin) / (ActualScaleMax - ActualScaleMin)));
                        prevFigure.Segments.Add(new LineSegment(segItem, true));   // add such elements to the old figure list
                    }
                }
                newGeometry.Figures.Add(newFigure);                        // add first figure to its geometry
                data.newPath.Data = newGeometry;                           // and set as data

                if (data.valueUsed == valueMax)
                {
                    // set old ones as geometry and figure only if needed
                    prevGeometry.Figures.Add(prevFigure);                      // add last figure to its geometry
                    data.prevPath.Data = prevGeometry;                         // and its geometry to the visible path segment
                }

                // add gradients to differentiate between old and new data
                data.newPath.Stroke = getGradient(data, false, data.color); // add gradient and thus set visible
                if (data.valueUsed == valueMax) data.prevPath.Stroke = getGradient(data, true, data.color);   // add gradient and thus set visible
            }
        }//updatePath

        //---------------------------------------------------------------------------------------------
        // Internally used function to update the needed gridlines.
        //
        private void updateView()
        {
            gridLines.Children.Clear();
            gridLines.ColumnDefinitions.Clear();
            gridLines.RowDefinitions.Clear();
            
            // add rows
            for (int iR = 0; iR < rows * 2 + 1; iR++)
            {
                RowDefinition rowDef = new RowDefinition();
                if (iR % 2 == 0)
                {
                    rowDef.Height = new GridLength(2);
                    
                    // add and place rectangle
                    Rectangle rect = new Rectangle();
                    rect.Fill = lineBrush;
                    gridLines.Children.Add(rect);
                    Grid.SetRow(rect, iR);
                    // The span covers columns*2, the full count of column definitions built below.
                    Grid.SetColumnSpan(rect, columns * 2);

                }
                else
                {
                    rowDef.Height = new GridLength(1,GridUnitType.Star);
                }
                gridLines.RowDefinitions.Add(rowDef);
            }

            // There is no trailing line column, so the right edge gets no vertical line from this
            // grid; the purple strip in gridRight stands in its place.
            for (int iC = 0; iC < columns * 2; iC++)
            {
                ColumnDefinition columnDef = new ColumnDefinition();
                if (iC % 2 == 0)
                {
                    columnDef.Width = new GridLength(2);

                    // Only every columnGroup-th line column is drawn, but every line column still
                    // keeps its 2 px width.
                    if (iC % (2 * columnGroup) == 0)
                    {
                        // add and place rectangle
                        Rectangle rect = new Rectangle();
                        rect.Fill = lineBrush;
                        gridLines.Children.Add(rect);
                        Grid.SetColumn(rect, iC);
                        Grid.SetRowSpan(rect, rows * 2 + 1);
                    }
                }
                else
                {
                    columnDef.Width = new GridLength(1,GridUnitType.Star);
                }
                gridLines.ColumnDefinitions.Add(columnDef);
            }
        }//updateView
        #endregion Functions

        //###################################################################################
        //### Functions
        //###################################################################################
        #region Public
        //---------------------------------------------------------------------------------------------
        // Function to initiate an update fo the control.
        //
        public void Resize()
        {
            updatePath();
        }//Resize

        //---------------------------------------------------------------------------------------------
        // Set the color of the line with index position.
        //
        public void SetColor(int index, Color color)
        {
            // Calls for lines not yet created are silently ignored, so Lines must be set first.
            if (index < 0 || index >= lineList.Count) return;   // wrong index

            LineData data = lineList[index];
            data.color = color;

            updatePath();
        }//SetColor

        //---------------------------------------------------------------------------------------------
        // Set a new value to graph by index.
        // The value list is updated and the graph is redrawn if allowed.
        //
        public void SetValue(int index, double value)
        {
            if (index < 0 || index >= lineList.Count) return;   // wrong index

            LineData data = lineList[index];
            // The index wraps at valueMax; the pre-increment on the field is what advances the
            // stored index.
            data.valueIdx = (++data.valueIdx) % valueMax;       // next array element

            // maintain current values
            if (data.valueIdx == 0 && data.valueUsed == valueMax)
            {
                data.valueIdx++;                                // data change ind[0] has been filled -> now filling [1]
                data.valueList[0] = data.valueList[valueMax-1]; // maintain current in first element
            }

            // save new Value on next position
            data.valueList[data.valueIdx] = value;

            // update valueLists
            if (data.valueUsed < valueMax)
                data.valueUsed++;

            // determine min/max if needed
            if (scaleMin.Equals(double.NaN) || scaleMax.Equals(double.NaN))
                calcMinMax();

            updatePath();
        }//SetValue
        #endregion Public

        //###################################################################################
        //### Properties
        //###################################################################################
        #region Properties
        //-------------------------------------------
        // Define allowed Update flag.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public bool AllowUpdate
        {
            get { return allowUpdate;}
            // Setting this to false only clears the flag; it does not stop the redraws that
            // updatePath already does.
            set { allowUpdate = value; if (allowUpdate) updateView(); }
        }//AllowUpdate

        //-------------------------------------------
        // Define grouping of the gridline columns.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int ColumnGroup
        {
            get { return columnGroup;}
            set 
            { 
                if (value >= 1 && value != columnGroup)
                {
                    columnGroup = value;
                    updateView();
                }
            }
        }//ColumnGroup

        //-------------------------------------------
        // Define columns according to rows.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Columns
        {
            get { return columns;}
            set 
            { 
                if (value >= 2 && value != columns)
                {
                    columns = value;
                    updateView();
                }
            }
        }//Columns

        //-------------------------------------------
        // Define label display margin for all 4 labels.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Thickness LabelMargin
        {
            get { return labelmargin;}
            set 
            {
                labelmargin = value; 
                lblNorthEast.Margin = labelmargin;
                lblNorthWest.Margin = labelmargin;
                lblSouthEast.Margin = labelmargin;
                lblSouthWest.Margin = labelmargin;
            }
        }//LabelMargin

        //-------------------------------------------
        // Define content of label north east.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public object LabelNorthEast
        {
            get { return lblNorthEast.Content;}
            set { lblNorthEast.Content = value;}
        }//LabelNorthEast

        //-------------------------------------------
        // Define content of label north west.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public object LabelNorthWest
        {
            get { return lblNorthWest.Content;}
            set { lblNorthWest.Content = value;}
        }//LabelNorthWest

        //-------------------------------------------
        // Define content of label south east.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public object LabelSouthEast
        {
            get { return lblSouthEast.Content;}
            set { lblSouthEast.Content = value;}
        }//LabelSouthEast

        //-------------------------------------------
        // Define content of label south west.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public object LabelSouthWest
        {
            get { return lblSouthWest.Content;}
            set { lblSouthWest.Content = value;}
        }//LabelSouthWest

        //-------------------------------------------
        // Define label brush for all 4 labels.
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush LabelBrush
        {
           get{ return labelBrush;}
           set
           {
                labelBrush = value;
                lblNorthEast.Foreground = labelBrush;
                lblNorthWest.Foreground = labelBrush;
                lblSouthEast.Foreground = labelBrush;
                lblSouthWest.Foreground = labelBrush;
           } 
        }//LabelBrush

        //-------------------------------------------
        // Define line brush for all lines.
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush LineBrush
        {
           get{ return lineBrush;}
           set
           {
                lineBrush = value;

                // modify columns and rows
                foreach (Rectangle rect in gridLines.Children)
                    rect.Fill = lineBrush;

                foreach (Rectangle rect in gridRight.Children)
                    rect.Fill = lineBrush;
           } 
        }//LineBrush

        //-------------------------------------------
        // Define the amount of lines to be displayed.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Lines
        {
            get { return lines;}
            set 
            { 
                // Zero or negative counts are ignored, so a graph can never be reduced back to no
                // lines.
                if (value >= 1 && value != lines)
                {
                    lines = value;
                    updatePath();
                }
            }
        }//Lines

        //-------------------------------------------
        // Define rows for lineGrid.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Rows
        {
            get { return rows;}
            set 
            { 
                if (value >= 2 && value != rows)
                {
                    rows = value;
                    updateView();
                }
            }
        }//Rows
        
        //-------------------------------------------
        // Define the scale minimum of the line diagram.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public double ScaleMin
        {
            get { return scaleMin; }
            set 
            { 
                if (!value.Equals(scaleMin))
                {
                    scaleMin = value;
                    // Setting NaN keeps the last ActualScaleMin; it is only replaced on the next
                    // SetValue, through calcMinMax.
                    if (!scaleMin.Equals(double.NaN)) ActualScaleMin = scaleMin;
                    updatePath();
                }

            }
        }//ScaleMin

        //-------------------------------------------
        // Define the scale maximum of the line diagram.
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public double ScaleMax
        {
            get { return scaleMax;}
            set 
            {
                if (!value.Equals(scaleMax))
                {
                    scaleMax = value;
                    if (!scaleMax.Equals(double.NaN)) ActualScaleMax = scaleMax;
                    updatePath();
                }
            }
        }//ScaleMax
        #endregion Properties    

        //###################################################################################
        //### Storage classes
        //###################################################################################
        #region Storage
        //-------------------------------------------
        // Internal data storage for all line path related parameters.
        class LineData
        {
            public System.Windows.Shapes.Path newPath;     // visible path of the graph
            public System.Windows.Shapes.Path prevPath;    // visible path of the graph
            public double[] valueList;                     // 60 seconds of vauedata
            public int valueIdx;                           // the current valueindex
            public int valueUsed;                          // the number of used values
            public System.Windows.Media.Color color;       // the linecolor         
        }//LineData
        #endregion Storage
    }//LCARSGraph
}//LCARS_Terminal
