/*
 * Runs callbacks on a fixed repeating interval starting at a given clock time, using
 * System.Threading timers. ScheduleTask works out the delay to the first run and starts a timer.
 * It keeps each timer in a shared list, and StopSchedules disables and disposes all of them.
 */
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.TaskRunner
{
    public abstract class AbstractTaskImpl
    {
        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.TaskRunnerService);

        /// <summary>
        /// Keeps every timer referenced so it is not garbage-collected, and so StopSchedules can
        /// reach it.
        /// </summary>
        private List<Timer> timers = new List<Timer>();

        public AbstractTaskImpl() { }

        public void ScheduleTask(int hour, int min, double intervalInHour, Action task, log4net.ILog log, string taskName)
        {
            DateTime now = DateTime.Now;
            // Starts from today at hour:min. Hour 0 moves to tomorrow. A time already passed
            // becomes now plus one interval, not the next hour:min; for example, 14:00 with hour 9
            // and 24 hours gives tomorrow 14:00.
            DateTime firstRun = new DateTime(now.Year, now.Month, now.Day, hour, min, 0);
            if (hour == 0)
            {
                firstRun = firstRun.AddDays(1);
            }
            if (now > firstRun)
            {
                firstRun = now.AddHours(intervalInHour);
            }


            TimeSpan timeToGo = firstRun - now;
            _log.Debug($"{taskName} - Hora atual {System.DateTime.Now}. Hora agendada {hour}:{min}:00. Tempo até a execução (em segundos): {timeToGo.TotalSeconds}");
            if (timeToGo <= TimeSpan.Zero)
            {
                timeToGo = TimeSpan.Zero;
            }

            // The catch keeps a task exception from escaping the timer callback, where it would
            // end the process.
            var timerItem = new Timer(x =>
            {
                try
                {
                    task.Invoke();
                }
                catch (Exception ex)
                {
                    _log.Error($"{taskName} - Erro na execução da tarefa.", ex);
                }
            }, null, timeToGo, TimeSpan.FromHours(intervalInHour));

            this.timers.Add(timerItem);
        }

        public void StopSchedules()
        {
            this.timers.ForEach(x =>
            {
                // Disables the timer before disposing it.
                x.Change(-1, -1);
                x.Dispose();
            });

            this.timers.Clear();
        }
    }
}
