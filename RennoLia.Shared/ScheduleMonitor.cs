/*
 * One row from api/beheer/schedulemonitor: a name, a result text and the last run time.
 */
namespace RennoLia.Shared
{
    public class ScheduleMonitor
    {
        public string Name { get; set; }
        public string Result { get; set; }
        public DateTime LastRun { get; set; }
    }
}
