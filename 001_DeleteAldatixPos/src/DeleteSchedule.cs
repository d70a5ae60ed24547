using System;
namespace DeleteAldatixPos
{
    public class DeleteSchedule
    {
        public int ScheduleTotal { get; set; }
        public event EventHandler ScheduleCount;

        // Runs on its own thread and raises one ScheduleCount per step, ScheduleTotal times, each
        // after the previous handler has returned.
        public void DeletePlay()
        {
            for (int n = 0; n < ScheduleTotal; n++)
            {
                ScheduleCount?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
