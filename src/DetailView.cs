namespace Renvaren.Controls.DetailView
{
	internal class DetailView
	{
		/// <summary>
		/// Width in pixels of the arrow buttons beside the text box of an up-down control.
		/// </summary>
		internal const int UpDownButtonWidth = 16;
	}
}
