/// <summary>
/// A calendar item for a task; the schedule selectors give it its own style and template.
/// </summary>
public sealed class TaskItem : Mindscape.WpfElements.ScheduleItem
{
}
