/*
 * Holds the data objects behind frame configuration choices and host-type entries in the framing
 * UI. FrameConfigurationBase carries a configuration's name, guid, type and structural material,
 * and FrameConfigurationBaseSmartWalls adds a wall thickness. HostObjAttributesInfoExtended wraps
 * a Revit host type, turning its preview into a small WPF image and deciding whether curtain-wall
 * settings are shown. Members marked XmlIgnore are left out of XML serialization, so they are only
 * set at run time.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.FrameHost.HostObjAttributes;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Interop;
using System;
using EvmeVik.Revit.FramingExtensions4D.Annotations;
using EvmeVik.Revit.Extentions.Common.Enums;

namespace Ac.Revit.Framing4D.UI.ViewModels
{
	public class FrameConfigurationBase
	{
		private string _name;

		private string _displayName;

		private string _guid;

		private ConfigurationType _ct;

		/// <summary>
		/// Public field, so XmlSerializer writes it; it stays Wood unless a constructor or caller
		/// replaces it.
		/// </summary>
		public StructuralMaterialType StrMaterialType = StructuralMaterialType.Wood;

		public ConfigurationType Ct
		{
			get
			{
				return _ct;
			}
			set
			{
				_ct = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Not serialized, and falls back to Name when empty or whitespace; for example a display
		/// name of "  " with Name "Stud" reads as "Stud".
		/// </summary>
		[XmlIgnore]
		public string DisplayName
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_displayName))
				{
					return Name;
				}
				return _displayName;
			}
			set
			{
				_displayName = value;
			}
		}

		public string Guid
		{
			get
			{
				return _guid;
			}
			set
			{
				_guid = value;
			}
		}

		public FrameConfigurationBase()
		{
		}

		public FrameConfigurationBase(string name, string guid, ConfigurationType configurationType, int structuralMaterialType, string displayName = null)
		{
			_name = name;
			_guid = guid;
			Ct = configurationType;
			try
			{
				StrMaterialType = (StructuralMaterialType)structuralMaterialType;
			}
			catch
			{
			}
			_displayName = displayName;
		}

		/// <summary>
		/// Builds the placeholder "none" entry: its name is the description of
		/// ConfigurationType.NONE, its guid is "-1" and its material number is 0.
		/// </summary>
		public static FrameConfigurationBase GetNone()
		{
			return new FrameConfigurationBase(GetNoneString(), "-1", ConfigurationType.NONE, 0);
		}

		public static string GetNoneString()
		{
			return EnumHelper.GetDescription(ConfigurationType.NONE);
		}
	}
	public class FrameConfigurationBaseSmartWalls : FrameConfigurationBase
	{
		/// <summary>
		/// Stays -1.0 unless the second constructor supplies a value, and is not serialized.
		/// </summary>
		[XmlIgnore]
		public double ThicknessApi = -1.0;

		public FrameConfigurationBaseSmartWalls()
		{
		}

		/// <summary>
		/// No display name is passed on, so DisplayName falls back to Name.
		/// </summary>
		public FrameConfigurationBaseSmartWalls(string name, string guid, ConfigurationType configurationType, int structuralMaterialType, double thicknessApi)
			: base(name, guid, configurationType, structuralMaterialType)
		{
			ThicknessApi = thicknessApi;
		}
	}
	public class HostObjAttributesInfoExtended : HostObjAttributesInfoBase
	{
		private BitmapSource _previewImage;

		private bool _curtainWallCenterlineIsInCoreLayer = false;

		private HostObjAttributes _frameHostType;

		/// <summary>
		/// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates; that handle is not released
		/// with the Bitmap, so it has to be deleted explicitly.
		/// </summary>
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool DeleteObject(IntPtr hObject);

		[XmlIgnore]
		public BitmapSource PreviewImage
		{
			get
			{
				return _previewImage;
			}
			set
			{
				_previewImage = value;
			}
		}

		/// <summary>
		/// Leaves FrameHostType and PreviewImage null, and both are XmlIgnore, so an instance built
		/// this way or read back from XML has neither.
		/// </summary>
		public HostObjAttributesInfoExtended()
			: base()
		{
		}

		[XmlIgnore]
		public HostObjAttributes FrameHostType
		{
			get
			{
				return _frameHostType;
			}
			set
			{
				_frameHostType = value;
			}
		}

		[XmlIgnore]
		public Visibility IsCurtainWallSettingsVisible
		{
			get
			{
				// Visible only for a WallType whose Kind is Curtain; a null host type or any other
				// kind collapses the settings.
				if (FrameHostType != null)
				{
					if (FrameHostType is WallType { Kind: WallKind.Curtain })
					{
						return Visibility.Visible;
					}
				}
				return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Has no XmlIgnore, so unlike the host type and the preview it is written out when
		/// serialized.
		/// </summary>
		public bool CurtainWallCenterlineIsInCoreLayer { get => _curtainWallCenterlineIsInCoreLayer; set => _curtainWallCenterlineIsInCoreLayer = value; }
		public HostObjAttributesInfoExtended(HostObjAttributes frameHostType, bool curtainWallCenterlineIsInCoreLayer)
			: base(frameHostType)
		{
			_curtainWallCenterlineIsInCoreLayer = curtainWallCenterlineIsInCoreLayer;
			FrameHostType = frameHostType;
			// Asks Revit for a 256x256 preview; when the type has none, the result is null and
			// PreviewImage stays null.
			Bitmap previewImage = ((ElementType)frameHostType).GetPreviewImage(new System.Drawing.Size(256, 256));
			if (previewImage != null)
			{
				IntPtr hBitmap = previewImage.GetHbitmap();
				try
				{
					// The pixels are copied into a WPF source scaled to 32x32, so the handle can
					// be deleted in finally straight after, even if the conversion throws.
					_previewImage = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(32, 32));
				}
				finally
				{
					DeleteObject(hBitmap);
				}
			}
		}
	}
}
