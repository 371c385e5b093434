namespace Renvaren.Controls.DetailView
{
	/// <summary>
	/// Specifies the type of control item source.
	/// </summary>
	public enum ItemSourceType
	{
		/// <summary>
		/// The source is the property Value.
		/// </summary>
		Constant = 1,
		/// <summary>
		/// The source is the index of the data column.
		/// </summary>
		ColumnIndex = 2,
		/// <summary>
		/// The source is the name of the data column.
		/// </summary>
		ColumnName = 4,
	}
}
