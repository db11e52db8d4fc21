/// <summary>
/// Layout of the selection screen's item list: a vertical grid (Standard, also called Normal) or
/// one horizontal row.
/// </summary>
public enum SelectionScreenType
{
	Normal = 0,
	Standard = Normal,
	SingleRowHorizontal = 1
}
