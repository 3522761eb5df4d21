/// <summary>
/// Where a drag in the shop stands: none, under way, or let go.
/// </summary>
public enum DragState
{
    IDLE,
    DRAG,
    DRAGEND
}
