using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LCARS_Terminal
{
    //#######################################################################################
    //### Class:       LCARS_Terminal.LCARSScale
    //### Description: Definition of the LCARSScale class.
    //#######################################################################################
    public partial class LCARSScale : UserControl
    {
        //###################################################################################
        //### Enumerations
        //###################################################################################
        #region Enumerations
        //---------------------------------------------------------------------------------------------
        // Possible layouts of the scale control.
        //
        public enum ScaleAlignment
        {
            Top = 0,
            Horizontal = 1,
            Bottom = 2,
        }//ScaleAlignment
        #endregion Enumerations

        //###################################################################################
        //### Variables
        //###################################################################################
        #region Variables
        double fill;                        // current value of the scale control
        private ScaleAlignment alignment;   // position layout
        private Brush barBrush;             // brush of the bar element
        private Brush lineBrush;            // brush of the scale and gripper elements
        private Brush numberBrush;          // brush of the number element
        #endregion Variables

        //###################################################################################
        //### Functions
        //###################################################################################
        #region Functions
        //---------------------------------------------------------------------------------------------
        // Initialize the scale control.
        //
        public LCARSScale ()
        {
            InitializeComponent();

            // Determine actual defaults.
            barBrush = barValue.Fill;
            lineBrush = gripper.Fill;
            Value = 0.75;
            // Assigned without updateView, so the layout stays as written in XAML until Alignment
            // is set; that layout matches Horizontal.
            alignment = ScaleAlignment.Horizontal;
        }//LCARSScale
        #endregion Functions

        //###################################################################################
        //### Functions
        //###################################################################################
        #region Properties
        //---------------------------------------------------------------------------------------------
        // Property to set the alignment of the LCARSScale control.
        //
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public ScaleAlignment Alignment
        {
            // Once the control is laid out, the labels are positioned at once, as a size change
            // would do; before that, the first size change positions them.
            set { alignment = value; updateView(); if (IsLoaded) Event_SizeChanged(this, null); }
            get { return alignment; }
        }//Alignment

        //---------------------------------------------------------------------------------------------
        // Property to set the Brush color of the bar element.
        //
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush BarBrush
        {
            get{ return barBrush; }
            set{ barBrush = value; barValue.Fill = barBrush; }
        }//BarBrush

        //---------------------------------------------------------------------------------------------
        // Property to set the Brush color of the line and gripper elements.
        //
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush LineBrush
        {
            get{ return lineBrush; }
            set
            { 
                lineBrush = value;
                // The cast assumes gridScale holds only Rectangles, as it does in the XAML.
                foreach(Rectangle item in gridScale.Children)
                    item.Fill = lineBrush;
            }
        }//LineBrush
        
        //---------------------------------------------------------------------------------------------
        // Property to set the Brush color of the number elements.
        //
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush NumberBrush
        {
            get{ return numberBrush; }
            set
            { 
                numberBrush = value; 
                // numberBrush stays null until it is set, so the labels keep their White from the
                // XAML until then.
                foreach(Label item in gridNumber.Children)
                    item.Foreground = numberBrush;
            }
        }//NumberBrush
        
        //---------------------------------------------------------------------------------------------
        // Property to set the actual number values.
        //
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        [System.ComponentModel.DefaultValue(0.75)]  
        public double Value
        {
            get{ return fill; }
            set
            { 
                // Input is clamped to 0..1, so no star width can become negative.
                if (value < 0)
                    fill = 0;
                else if (value > 1)
                    fill = 1;
                else
                    fill = value;
                // Star widths of fill and 1-fill split the space that the 4 px gap leaves: 0.3
                // gives a 30:70 split.
                this.gridValue.ColumnDefinitions[0].Width = new System.Windows.GridLength(this.fill, System.Windows.GridUnitType.Star);
                this.gridValue.ColumnDefinitions[2].Width = new System.Windows.GridLength(1-this.fill, System.Windows.GridUnitType.Star);
            }
        }//Value
        #endregion Properties

        //###################################################################################
        //### Event handler
        //###################################################################################
        #region EventHandler
        //---------------------------------------------------------------------------------------------
        // Event handler for SizeChanged event.
        //
        void Event_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            int maxChildren = gridNumber.Children.Count;
            // The labels are only laid out in the Top and Bottom layouts, where they are visible.
            // At least two labels are needed to avoid dividing by zero.
            if (maxChildren < 2 || alignment == ScaleAlignment.Horizontal)
                return;
            
            for(int index = 0; index < maxChildren; index++)
            {
                Label item = gridNumber.Children[index] as Label;
                
                // Width is reset to Auto and the margin cleared so that ActualWidth reflects the
                // text again. The ActualWidth read here may still be the value from the previous
                // layout pass.
                item.Width = Double.NaN;            // reset any previous calculated value
                item.Margin = new Thickness();      // no unwanted margin width

                item.Width = item.ActualWidth;      // determine actual mostest use width for 1,2 or 3 characters
                double pos = 1.0*index/(maxChildren-1);
                Thickness margin = item.Margin;
                // left side proportion for each element + offset + left position + last element extended stop mark
                margin.Left = index  * (gridNumber.ActualWidth - 4) / (maxChildren-1) - pos * item.Width + (index == (maxChildren-1) ? 4 : 0);
                item.Margin = margin;
            }
        }//Event_SizeChanged
        #endregion EventHandler
        
        //###################################################################################
        //### Internal functions
        //###################################################################################
        #region Internal
        //---------------------------------------------------------------------------------------------
        // Function to update the scale display depending on the allignment.
        //
        private void updateView()
        {
            switch (alignment)
            {
                case ScaleAlignment.Top:
                    gridValue.Visibility = System.Windows.Visibility.Hidden;
                    gridNumber.Visibility = System.Windows.Visibility.Visible;
                    barBottom.Visibility = System.Windows.Visibility.Hidden;
                    barTop.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ScaleAlignment.Horizontal:
                    gridValue.Visibility = System.Windows.Visibility.Visible;
                    gridNumber.Visibility = System.Windows.Visibility.Hidden;
                    barBottom.Visibility = System.Windows.Visibility.Visible;
                    barTop.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ScaleAlignment.Bottom:
                    gridValue.Visibility = System.Windows.Visibility.Hidden;
                    gridNumber.Visibility = System.Windows.Visibility.Visible;
                    barBottom.Visibility = System.Windows.Visibility.Visible;
                    barTop.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
                        
            // update heights and alignment of grid elements
            foreach (System.Windows.Shapes.Rectangle item in gridScale.Children)
            {
                // The top and bottom lines keep their fixed 2 px height. Only the gripper turns
                // into a 6 px tick at the top or bottom edge, or stretches across the full height
                // when Horizontal.
                if(item != barTop && item != barBottom)
                {
                    switch (alignment)
                    {
                        case ScaleAlignment.Top:
                            item.Height = 6;
                            item.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            break;
                        case ScaleAlignment.Horizontal:
                            item.Height = Double.NaN;
                            item.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            break;
                        case ScaleAlignment.Bottom:
                            item.Height = 6;
                            item.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            break;
                    }
                }
            }
        }//updateView
        #endregion Internal
    }//LCARSScale
}//LCARS_Terminal
