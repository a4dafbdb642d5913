/*
 * Describes one dimensioning position (front, back or sides) in a bindable list. It holds whether
 * dimensions are created there and whether they are joined across positions, and shows a localized
 * label. Only CreateDimensions raises PropertyChanged.
 */
using Ac.Mui;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Annotations;

public class DimensionSideAndJoinBetweenItem : INotifyPropertyChanged
{
	/// <summary>
	/// A plain field, so changing it raises no notification, even though Name is derived from it.
	/// </summary>
	public DimensionElementsInViewPosition Position;

	private bool _createDimensions;

	public bool CreateDimensions
	{
		get
		{
			return _createDimensions;
		}
		set
		{
			_createDimensions = value;
			// CallerMemberName fills in "CreateDimensions" as the property name.
			OnPropertyChanged();
		}
	}

	public bool JoinDimensionsBetweenPositions { get; set; }

	[XmlIgnore]
	public string Name
	{
		get
		{
			// Front, Back and Sides get localized labels; any other value falls back to the enum
			// member's name.
			switch (Position)
			{
			case DimensionElementsInViewPosition.Front:
				return Localization.GetString("labelFrontElementsInView");
			case DimensionElementsInViewPosition.Back:
				return Localization.GetString("labelBackElementsInView");
			case DimensionElementsInViewPosition.Sides:
				return Localization.GetString("labelSideElementsInView");
			default:
				return Position.ToString();
			}
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	[NotifyPropertyChangedInvocator]
	protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
