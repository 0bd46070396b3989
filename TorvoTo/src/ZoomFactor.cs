namespace TorvoTo
{
	/// <summary>
	/// Zoom choices of the viewer. The first seven are the zoom combo's items, in the same order
	/// (the selected index is cast to this enum); Custom is a percent typed in the combo.
	/// </summary>
	public enum ZoomFactor
	{
		Zoom25,
		Zoom50,
		Zoom75,
		Zoom100,
		Zoom150,
		Zoom200,
		Fit,
		Custom
	}
}
