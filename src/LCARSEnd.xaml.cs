using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace LCARS_Terminal
{
    //#######################################################################################
    //### Class:       LCARS_Terminal.LCARSEnd
    //### Description: Definition of the LCARSEnd class.
    //#######################################################################################
    public partial class LCARSEnd : UserControl
    {
        //###################################################################################
        //### Enumerations
        //###################################################################################
        #region Enumerations
        //---------------------------------------------------------------------------------------------
        // Possible alignments of the rounded end piece.
        //
        public enum EndAlignment
        {
            /// <summary>
            /// The name gives the side that is rounded: East rounds the top-right and bottom-right
            /// corners.
            /// </summary>
            East = 0,
            South = 1,
            West = 2,
            North = 3,
        }//EndAlignment
        #endregion Enumerations

        //###################################################################################
        //### Variables
        //###################################################################################
        #region Variables
        private EndAlignment alignment;
        private Brush singleBrush;                                                            // brush for the single end piece
        #endregion Variables

        //###################################################################################
        //### Functions
        //###################################################################################
        #region Functions

        //---------------------------------------------------------------------------------------------
        // Initialize the end element.
        //
        public LCARSEnd()
        {
            InitializeComponent();
        	
            // The radius depends on the actual size, so it has to be recomputed on every resize as
            // well as when the alignment changes.
            SizeChanged += Event_SizeChanged;
        }//LCARSEnd
        #endregion Functions

        //###################################################################################
        //### Properties
        //###################################################################################
        #region Properties
        //---------------------------------------------------------------------------------------------
        // Property to set the alignment of the LCARSEnd control.
        //
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public EndAlignment Alignment
        {
            // Setting the alignment before the first layout gives a zero radius; the size change
            // that follows layout applies the real one.
            set { alignment = value; updateCorners(); }
            get { return alignment; }
        }//Alignment

        //---------------------------------------------------------------------------------------------
        // Property to set the Brush color of the single end piece.
        //
        [System.ComponentModel.Category("Pinsel")]
        public System.Windows.Media.Brush SingleBrush
        {
            get{ return singleBrush; }
            // The brush is stored and also pushed straight to the border, so the border never has
            // to be read back to learn the current brush.
            set{ singleBrush = value; border.Background = value; }
        }//SingleBrush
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
            updateCorners();
        }//Event_SizeChanged
        #endregion EventHandler

        //###################################################################################
        //### Internal functions
        //###################################################################################
        #region Internal
        //---------------------------------------------------------------------------------------------
        // Function to update the roundings of the display depending on the allignment and
        // the actual size of the element.
        //
        private void updateCorners()
        {
            // The radius is half the shorter side, so the cap becomes a full half circle across the
            // short side; for a 40 x 100 element it is 20.
            // Before the first layout both sizes are 0, so the radius is 0 and the corners stay
            // square.
            double radius = Math.Min(this.ActualHeight, this.ActualWidth) / 2;
            switch (alignment)
            {
                case EndAlignment.North:
                    border.CornerRadius = new System.Windows.CornerRadius(radius,radius,0,0);
                    break;
                case EndAlignment.East:
                    border.CornerRadius = new System.Windows.CornerRadius(0,radius,radius,0);
                    break;
                case EndAlignment.South:
                    border.CornerRadius = new System.Windows.CornerRadius(0,0,radius,radius);
                    break;
                case EndAlignment.West:
                    border.CornerRadius = new System.Windows.CornerRadius(radius,0,0,radius);
                    break;
            }
        }//updateCorners
        #endregion Internal
    }//LCARSEnd
}//LCARS_Terminal
