/*
 * Keeps the front, side and back visibility flags for generated geometry and binds them to the UI.
 * SettingsChangeed enforces a rule between them: when side or back is on, front is forced on and
 * the flag read by IsMainGeomentryFrontReadOnly is set to true; when both are off, that flag goes
 * false. The defaults (front and side on, back off, flag true) already meet this rule.
 */
using EvmeVik.Revit.FramingExtensions4D.FrameExtrusion.Utils;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Annotations;

public class VisibilityVM : INotifyPropertyChanged
{
	private bool _back;

	private bool _front = true;

	private bool _side = true;

	private bool _isMainGeomentryFrontEnabled = true;

	[XmlIgnore]
	public bool IsMainGeomentryFrontReadOnly
	{
		get
		{
			return _isMainGeomentryFrontEnabled;
		}
		set
		{
			_isMainGeomentryFrontEnabled = value;
			OnPropertyChanged("IsMainGeomentryFrontReadOnly");
		}
	}

	public VisibilityVM()
	{
	}

	/// <summary>
	/// Copies only the three flags, so IsMainGeomentryFrontReadOnly keeps its default of true and
	/// IncludePrecastConcreateToConreate stays false.
	/// </summary>
	public VisibilityVM(VisibilityVM from)
	{
		Back = from.Back;
		Front = from.Front;
		Side = from.Side;
	}

	public bool Front
	{
		get
		{
			return _front;
		}
		set
		{
			_front = value;
			OnPropertyChanged("Front");
		}
	}

	public bool Side
	{
		get
		{
			return _side;
		}
		set
		{
			_side = value;
			OnPropertyChanged("Side");
		}
	}

	public bool Back
	{
		get
		{
			return _back;
		}
		set
		{
			_back = value;
			OnPropertyChanged("Back");
		}
	}

	public bool IncludePrecastConcreateToConreate { get; set; }

	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string name)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
	}

	/// <summary>
	/// Takes the signature of a PropertyChanged handler but ignores sender and e. Example: with
	/// Side and Back both false, the flag becomes false; setting Back to true sets the flag to true
	/// and Front to true. The inner checks only assign when a value actually changes, so a handler
	/// that runs again finds nothing left to do.
	/// </summary>
	public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
	{
		try
		{
			if (!Side && !Back)
			{
				if (IsMainGeomentryFrontReadOnly)
				{
					IsMainGeomentryFrontReadOnly = false;
				}
			}
			else
			{
				if (!IsMainGeomentryFrontReadOnly)
				{
					IsMainGeomentryFrontReadOnly = true;
				}
				if (!Front)
				{
					Front = true;
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// MemberwiseClone copies every field, including the PropertyChanged delegate, so the copy
	/// starts with the same subscribers.
	/// </summary>
	public VisibilityVM GetCopy()
	{
		return (VisibilityVM)MemberwiseClone();
	}
}
