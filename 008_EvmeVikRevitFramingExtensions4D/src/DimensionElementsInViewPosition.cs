/// <summary>
/// Where the dimensioned elements lie in a view: in front, at the back, or on the sides.
/// </summary>
public enum DimensionElementsInViewPosition
{
	Front,
	Back,
	Sides
}
