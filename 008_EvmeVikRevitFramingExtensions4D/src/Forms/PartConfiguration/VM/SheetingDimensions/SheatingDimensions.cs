using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Utilities;
using Ac.Mui;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions
{
    public class SheatingDimensions 
    {
        private SheetDimensions vertical = new SheetDimensions();
        private SheetDimensions horizontal = new SheetDimensions();

        public SheatingDimensions()
        {

        }


        public SheetDimensions Vertical 
        {
            get
            {
                return vertical;
            }
            set
            {
                vertical = value;
            }
        }


        public SheetDimensions Horizontal
        {
            get
            {
                return horizontal;
            }
            set
            {
                horizontal = value;
            }
        }

        public void InitDisplayAttributes(bool isPart)
        {
            // The generic caption is set first and then replaced by the shorter part caption when
            // isPart is true.
            Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontalSheating");

            if (isPart)
            {
                Horizontal.DisplayName = Localization.GetString("globalCaptionHorizontal");
            }

            // Image key "2" is horizontal and "1" is vertical. The secondary key is set to empty,
            // which makes the hover handler fall back to the default 3D image.
            Horizontal.DisplayImage = "2"; Horizontal.DisplayImageSecondary = "";

            Vertical.DisplayName = Localization.GetString("globalCaptionVerticalSheating");

            if (isPart)
            {
                Vertical.DisplayName = Localization.GetString("globalCaptionVertical");
            }


            Vertical.DisplayImage = "1"; Vertical.DisplayImageSecondary = ""; 

        }


    }



    public class SheetDimensions : UiGroupCaption
    {
        private double width;
        private double length;

        private bool dimensionsFliped = false;

        public SheetDimensions()
        {


        }



        public double Width 
        {
            get
            {
                // When flipped, Width and Length swap what they return, but the stored fields are
                // not changed. The setters always write the unflipped field.
                if (dimensionsFliped)
                {
                    return length;
                }

                return width;
            }
            set
            {
                width = value;
            }
        }


        [XmlIgnore]
        public double Height { get; set; }


        public double Length
        {
            get
            {
                if (dimensionsFliped)
                {
                    return width;
                }

                return length;
            }
            set
            {
                length = value;
            }

        }

        /// <summary>
        /// Sets if the width length, must be exchanged (For panel vs sheet sheathing mismatch in .FLX files)
        /// </summary>
        /// <param name="flip"></param>
        internal void Flip(bool flip)
        {
            dimensionsFliped = flip;
        }



        /// <summary>
        /// Returns true if the sheeting dimensions allow or more or equal measurments defined by "d1" and "d2" params.
        /// 
        /// ALWAYS DISREGARD THE ORDER; 
        /// </summary>
        /// <param name="d1">First dimension to test (Width can be L and Height to be W)</param>
        /// <param name="d2">Second dimension to test (Width can be W and Height to be L)</param>
        /// <returns></returns>
        internal bool AllowsDimensions(double d1, double d2)
        {
            if (DoubleUtilities.IsLessOrEqual(d1, Length) && DoubleUtilities.IsLessOrEqual(d2, Width))
            {
                return true;
            }
            else if (DoubleUtilities.IsLessOrEqual(d1, Width) && DoubleUtilities.IsLessOrEqual(d2, Length))
            {
                return true;
            }

            return false;
        }
    }
}
