/*
 * Base for tree-view tabs whose two images swap while the pointer is over an item. Subclasses set
 * BaseImagePath and BaseImageName, then call SetDefaultImages. The image setters join the resolved
 * folder, the base name, a "_2D" or "_3D" suffix and an optional key. MouseEnterCommand reads the
 * hovered caption's image keys and MouseLeaveCommand restores the defaults. The folder is resolved
 * on every call from the global frame host type and steel-tool flag, so the images follow that
 * state as it is when they are built.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Repository.UI.Images;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Revit.WPFStyles.Base;
using System;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class MouseMoveChangeImageTabBase : TreeViewTabProviderBase
    {
        /// <summary>
        /// Folder prefix as a pack URI; GetBaseImagePath may swap its resource root before use. If
        /// it is still empty when the images are built, the paths begin with just the base name.
        /// </summary>
        public string BaseImagePath = "";

        /// <summary>
        /// File name stem shared by both images; the "_2D" and "_3D" suffixes and any key are
        /// appended to it.
        /// </summary>
        public string BaseImageName = "";

        public MouseMoveChangeImageTabBase()
        {

        }

        /// <summary>
        /// Sets both images to the keyless variants "&lt;folder&gt;&lt;name&gt;_3D.png" and
        /// "&lt;folder&gt;&lt;name&gt;_2D.png". Subclass constructors call it, and so does mouse
        /// leave.
        /// </summary>
        public void SetDefaultImages()
        {
            SetSecondaryImage("");
            SetPrimaryImage("");
        }

        /// <summary>
        /// Sets the small Image to the one defined in the "parameter"
        /// </summary>
        /// <param name="parameter"></param>
        private void SetSecondaryImage(string parameter)
        {
            // Key "T2" gives "<folder><name>_3D_T2.png"; a null, empty or whitespace key gives
            // "<folder><name>_3D.png". The result goes to TabOutterImage.
            if (!string.IsNullOrWhiteSpace(parameter))
            {
                TabOutterImage = GetBaseImagePath() + BaseImageName + "_3D_"+ parameter + ".png";
            }
            else
            {
                TabOutterImage = GetBaseImagePath() + BaseImageName + "_3D.png";
            }
        }

        /// <summary>
        /// Chooses the folder variant by replacing a fixed root inside BaseImagePath. If that root
        /// text does not occur in the path, Replace returns the path unchanged.
        /// </summary>
        private string GetBaseImagePath()
        {
            string mPath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images";

            // Paths containing NonSheathingParts use that folder's own Images root as the text to
            // replace.
            if(BaseImagePath.Contains("NonSheathingParts"))
            {
                mPath = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images";

                // A non-wall host gets the floor folders, metal with the steel tool and wood
                // otherwise. A wall host changes folder only with the steel tool; without it,
                // control falls through to the unchanged path.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame)
                {
                   if(GLOBAL_STATE.IsSteelTool())
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorMetal");
                    }
                   else
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorWood");
                    }
                }
                else
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesM");
                    }
                }

               
            }
            else
            {
                // The same choice applies to sheathing images. For example,
                // "...Resources\Images\Tabs\T\" becomes "...Resources\ImagesFloorWood\Tabs\T\" on
                // a non-wall host without the steel tool, and "...Resources\ImagesM\Tabs\T\" on a
                // wall host with it.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame)
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorMetal");
                    }
                    else
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorWood");
                    }
                }
                else
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return BaseImagePath.Replace(mPath, "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesM");
                    }

                }
            }

            
            // Reached only for a wall host without the steel tool, so BaseImagePath is used
            // exactly as set.
            return BaseImagePath;

        }


        /// <summary>
        /// Sets the main Image to the one defined in the "parameter"
        /// </summary>
        /// <param name="parameter"></param>
        private void SetPrimaryImage(string parameter)
        {
            // Same rule as SetSecondaryImage but with "_2D": key "1" gives
            // "<folder><name>_2D_1.png". The result goes to TabInnerImage.
            if (!string.IsNullOrWhiteSpace(parameter))
            {
                TabInnerImage = GetBaseImagePath() + BaseImageName + "_2D_"+ parameter + ".png";
            }
            else
            {
                TabInnerImage = GetBaseImagePath() + BaseImageName + "_2D.png";
            }
        }

        
        private ICommand _mouseEnterCommand;
        [XmlIgnore]
        public ICommand MouseEnterCommand
        {
            get
            {
                if (_mouseEnterCommand == null)
                {
                    // Built on the first read and reused afterwards, so bindings get one instance;
                    // the setter can replace it.
                    _mouseEnterCommand = new RelayCommandWithRS(param =>
                    MouseEnter(param));
                }

                return _mouseEnterCommand;
            }
            set
            {
                _mouseEnterCommand = value;
            }
        }

        private ICommand _mouseLeaveCommand;
        [XmlIgnore]
        public ICommand MouseLeaveCommand
        {
            get
            {
                if (_mouseLeaveCommand == null)
                {
                    // Built lazily like MouseEnterCommand; it ignores its parameter and puts both
                    // images back to their defaults.
                    _mouseLeaveCommand = new RelayCommandWithRS(param =>
                    MouseLeave(param));
                }

                return _mouseLeaveCommand;
            }
            set
            {
                _mouseLeaveCommand = value;
            }
        }

        
        /// <summary>
        /// Event to change the image of the tab.
        /// </summary>
        private void MouseEnter(object param)
        {
            // Any exception while building the images is swallowed, so hovering cannot throw into
            // the window; the images then stay as far as they got.
            try
            {
                if (param != null)
                {
                    // Only UiGroupCaption parameters change the images; null or other types leave
                    // them as they are. A missing key resets its own image, so hovering a caption
                    // that has only DisplayImage also clears an earlier secondary key.
                    if (param is UiGroupCaption)
                    {
                        UiGroupCaption vm = param as UiGroupCaption;

                        // If there is any image to show
                        if (!string.IsNullOrWhiteSpace(vm.DisplayImage))
                        {
                            SetPrimaryImage(vm.DisplayImage);
                        }
                        else
                        {
                            SetPrimaryImage("");
                        }

                        // If there is any image to show
                        if (!string.IsNullOrWhiteSpace(vm.DisplayImageSecondary))
                        {
                            SetSecondaryImage(vm.DisplayImageSecondary);
                        }
                        else
                        {
                            SetSecondaryImage("");
                        }
                    }
                    
                  
                        

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Event to change the iamge of the tab back to defult upon window exit.
        /// </summary>
        private void MouseLeave(object param)
        {
            // Resets both images whatever the parameter holds.
            SetDefaultImages();    
        }


       

    }
}
