using EvmeVik.Common.UI;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using WindowsInput;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using WindowsInput.Native;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SpliSinglePart
{
    public class SplitSingleVM
    {
        private HorizontalSheathingDirection horizontalSheatingPlacementDirection;

        [XmlIgnore]
        public static HorizontalSheathingDirection LastPickedHorizontalSheatingPlacementDirection;
        [XmlIgnore]
        public static SpliSinglePartForm modelessSplitForm;

        public HorizontalSheathingDirection HorizontalSheatingPlacementDirection
        {
            get
            {
                return horizontalSheatingPlacementDirection;
            }
            set
            {
                horizontalSheatingPlacementDirection = value;

                // Each assignment also updates the static value, so the last choice is shared by
                // every instance of this view-model.
                LastPickedHorizontalSheatingPlacementDirection = value;
            }
        }




     

        public SplitSingleVM()
        {


        }



        [XmlIgnore]
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommandWithRS((o) =>
                {
                    ((Window)o).Close();
                });
            }
        }

        public bool ShowSpliPartForm()
        {
            // Only one split window may exist at a time. While the static form reference is
            // non-null, the method returns false and opens nothing.
            if (!IsFormShowing())
            {
                // Bind settings from file if there are any 
                try
                {
                    // Restores the last saved placement direction. A missing or unreadable
                    // settings file is ignored, and the current value is kept.
                    SplitSingleVM vm = EvmeVik.Utilities.AppDomainUtils.ApplicationData.DeserializeXml(typeof(SplitSingleVM), "SplitSingleWindowDataSettings.xml") as SplitSingleVM;
                    if (vm != null)
                    {
                        HorizontalSheatingPlacementDirection = vm.HorizontalSheatingPlacementDirection;
                    }
                }
                catch
                {

                }






                modelessSplitForm = new SpliSinglePartForm();
                modelessSplitForm.DataContext = this;

                modelessSplitForm.Title = Localization.GetString("globalMessageSelectPartToSplit");
                
                RevitOwnerWindowHandler.SetOwner(modelessSplitForm);
                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(modelessSplitForm, "SplitSingleWindowSettings.xml");

                // The closing handler clears the static reference, which is what allows the form
                // to be opened again later.
                modelessSplitForm.Closing += FormClosing;

                // To make sure when the form is in this mode and use hits keyboard arrows none of then works (Otherwise if the use clickes "up arrow" key it will perform next side part split or previous part split)
                modelessSplitForm.Topmost = true;
                // The window does not take focus when it appears, so keyboard input stays with the
                // host application.
                modelessSplitForm.ShowActivated = false;



                modelessSplitForm.Show();
                return true;
            }

            return false;
        }

        public static bool IsFormShowing()
        {
            return modelessSplitForm != null;
        }

        public void Close()
        {
            if (IsFormShowing())
            {
                modelessSplitForm.Close();
            }
        }

        /// <summary>
        /// Event handler that is called when the window raises an event that occurs when window is closed.
        /// </summary>
        /// <param name="sender">Sender is the from that is being closed</param>
        /// <param name="e">"Cancel event argument"</param>
        public void FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                Window window = ((Window)sender);
                // The reference is cleared before the key press so that a failure there cannot
                // leave the form marked as still showing.
                modelessSplitForm = null;

                // Place keyboard "ESCAPE" key to ignore the close dialog if the form is closed in a weird way
                InputSimulator inputSimulator = new InputSimulator();
                // An Escape key press is sent to dismiss any pending host dialog. Any exception in
                // this handler is swallowed.
                inputSimulator.Keyboard.KeyPress(VirtualKeyCode.ESCAPE);


            }
            catch
            {

            }


        }









    }
}
