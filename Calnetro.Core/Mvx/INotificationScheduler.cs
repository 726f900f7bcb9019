using System;

namespace Calnetro.Core.Mvx
{
  /// <summary>
  /// INotificationScheduler plugin. Contract for scheduling local notifications
  /// </summary>
  public interface INotificationScheduler
  {
    /// <summary>
    /// Returns whether the notification was scheduled.
    /// </summary>
    bool ScheduleLocal(string title, string message, DateTime time);
    void Clear();
  }
}
