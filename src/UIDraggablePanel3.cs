/// <summary>
/// The comment list's recycling view; everything, GridContents included, comes from
/// UIDraggablePanel1.
/// </summary>
public class UIDraggablePanel3 : UIDraggablePanel1
{
}
