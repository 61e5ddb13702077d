using System;
using GalteNix.Core.Domain.Scheduling;

namespace GalteNix.Client.ViewModel.Scheduling
{
    /// <summary>
    /// What a schedule row asks for. The rows raise Load, Edit, Delete and Add; the browser reads
    /// Edit as Select, Delete as Remove and Add as Update.
    /// </summary>
    public enum ScheduleSelectedAction
    {
        Load,
        Select,
        Edit,
        Add,
        Update,
        Remove,
        Delete
    }

    public sealed class ScheduleSelectedEventArgs : EventArgs
    {
        public ScheduleSelectedEventArgs(Schedule schedule, ScheduleSelectedAction action)
        {
            Schedule = schedule;
            Action = action;
        }

        public Schedule Schedule { get; private set; }

        public ScheduleSelectedAction Action { get; private set; }
    }
}
