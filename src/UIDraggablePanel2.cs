/// <summary>
/// The community list's recycling view; everything, GridContents included, comes from
/// UIDraggablePanel1.
/// </summary>
public class UIDraggablePanel2 : UIDraggablePanel1
{
}
