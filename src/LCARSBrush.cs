/*
 * Holds the terminal's palette of named brushes, filled by Init and then read through static
 * properties. For each colour, Init looks the name up in a shared Hashtable cache. On a miss it
 * either fetches the brush from the application resources with FindResource or builds a
 * SolidColorBrush from fixed RGB bytes. It then stores the brush in the cache and assigns it to
 * the property of the same name. Until Init has run, and in design mode where Init returns at
 * once, every settable property is null; Black and White come straight from the WPF Brushes class
 * and need no Init.
 */
namespace LCARS_Terminal
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Media;
 
    public static class LCARSBrush
    {
        /// <summary>
        /// Cache keyed by colour name. A Hashtable returns null for a missing key instead of
        /// throwing, which is what each miss test in Init relies on; because a hit skips Add,
        /// calling Init a second time reuses the cached brushes and never adds a duplicate key.
        /// </summary>
        private static Hashtable htBrushes;

        /// <summary>
        /// Creates the cache before any member of the class is used, so Init needs no separate
        /// setup call.
        /// </summary>
        static LCARSBrush()
        {
            LCARSBrush.htBrushes = new Hashtable();
        }

        /// <summary>
        /// Must run after Application.Current exists with its resources loaded, and before any
        /// coloured property is read. Each colour repeats the same three steps: read the cache,
        /// fill a miss, assign the property. FindResource throws when a key is not found, so a
        /// missing resource-based colour stops Init at that point and leaves the later properties
        /// unset.
        /// </summary>
        public static void Init()
        {
			// In design mode no application resources are looked up, so every settable property
			// stays null.
			if (DataContainer.DesignMode)
				return;
            // Resource holds the current colour name and is reused for each colour; it serves both
            // as the cache key and as the resource key.
            string Resource = "Beige";
            Brush brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Beige = brush;
            Resource = "Blue";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Blue = brush;
            Resource = "Brown";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                // Brown, DarkRed, Green, Pink and Red are built from fixed RGB bytes rather than
                // fetched from the application resources, so the resource dictionaries have no say
                // in them.
                brush = new SolidColorBrush(Color.FromRgb(0xcc, 0x66, 0x66));
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Brown = brush;
            Resource = "DarkRed";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = new SolidColorBrush(Color.FromRgb(0x99, 0, 0x22));
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            DarkRed = brush;
            Resource = "DarkViolet";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            DarkViolet = brush;
            Resource = "Gray66";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Gray66 = brush;
            Resource = "Green";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = new SolidColorBrush(Color.FromRgb(0x66, 0xee, 0));
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Green = brush;
            Resource = "LightBlue";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            LightBlue = brush;
            Resource = "LightYellow";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            LightYellow = brush;
            Resource = "Ocker";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Ocker = brush;
            Resource = "Orange";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Orange = brush;
            Resource = "Pink";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = new SolidColorBrush(Color.FromRgb(0xcc, 0x99, 0xcc));
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Pink = brush;
            Resource = "Red";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = new SolidColorBrush(Color.FromRgb(0xee, 0, 0));
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Red = brush;
            Resource = "Violet";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Violet = brush;
            Resource = "Yellow";
            brush = (Brush) LCARSBrush.htBrushes[Resource];
            if (brush == null)
            {
                brush = (Brush) Application.Current.FindResource(Resource);
                LCARSBrush.htBrushes.Add(Resource, brush);
            }
            Yellow = brush;
        }

        // Properties
        public static Brush Beige { get; private set; }

        /// <summary>
        /// Black and White return the shared WPF brushes and can be read before Init or in design
        /// mode.
        /// </summary>
        public static Brush Black
        {
            get
            {
                return Brushes.Black;
            }
        }

        public static Brush Blue { get; private set; }

        public static Brush Brown { get; private set; }

        public static Brush DarkRed { get; private set; }

        public static Brush DarkViolet { get; private set; }

        public static Brush Gray66 { get; private set; }

        public static Brush Green { get; private set; }

        public static Brush LightBlue { get; private set; }

        public static Brush LightYellow { get; private set; }

        public static Brush Ocker { get; private set; }

        public static Brush Orange { get; private set; }

        public static Brush Pink { get; private set; }

        public static Brush Red { get; private set; }

        public static Brush Violet { get; private set; }

        public static Brush White
        {
            get
            {
                return Brushes.White;
            }
        }

        public static Brush Yellow { get; private set; }
    }
}
