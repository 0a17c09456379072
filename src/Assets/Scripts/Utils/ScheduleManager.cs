/*
 * Runs callbacks after a delay, a set number of times, or forever, with timing counted either in
 * milliseconds of game time or in frames. Each schedule call builds a Task with a fresh id and a
 * start stamp and appends it to _tasks. The owner must call Update regularly. Update checks every
 * task against the current clock, runs the ones that are due, and copies the ones still pending or
 * repeating into _tempTasks, which then replaces _tasks. Remove cancels a task by the id a
 * schedule call returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class ScheduleManager
    {
        private enum TaskType
        {
            Time,//调度
            Frame//逐帧
        }

        /// <summary>
        /// Task is a struct, so CommonLogic edits a copy; the decremented repeat and advanced delay
        /// persist only because that copy is added to _tempTasks.
        /// </summary>
        private struct Task
        {
            public int id;
            public TaskType type;
            public int start;
            /// <summary>
            /// Delay is measured from start, not from the previous run. Each repeat adds interval,
            /// so delay 100 and interval 50 from start 1000 fires at 1100, 1150, 1200.
            /// </summary>
            public int delay;
            public int repeat;
            public int interval;
            public bool forever;
            public Action action;
        }

        int _taskId;
        List<Task> _tasks;
        List<Task> _tempTasks;

        public ScheduleManager()
        {
            _taskId = 0;
            _tasks = new List<Task>();
            _tempTasks = new List<Task>();
        }
        private int NextId()
        {
            // Ids begin at 1 and are unique only within one manager instance.
            _taskId++;
            return _taskId;
        }

        private int GetTotalTime()
        {
            // Time.time in seconds becomes whole milliseconds, so time tasks compare integer
            // stamps just as frame tasks do.
            return (int)(Time.time * 1000);
        }

        private int GetTotalFrame()
        {
            return Time.frameCount;
        }

        public void Remove(int id)
        {
            for (int i = 0; i < _tasks.Count; i++)
            {
                var task = _tasks[i];
                if (task.id == id)
                {
                    // Removes the first element equal by value; because ids are unique, that is
                    // this task.
                    _tasks.Remove(task);
                    return;
                }
            }
        }
        /// <summary>
        /// Repeat is the total number of runs. With repeat 3, the counter goes 2, 1, 0 after the
        /// runs and the task is dropped after the third; 0 or 1 gives a single run.
        /// </summary>
        public int Schedule(int delay, int repeat, int interval, Action action)
        {
            return ScheduleByTime(delay, repeat, interval, action);
        }

        public int ScheduleOnce(int delay, Action action)
        {
            return ScheduleByTime(delay, 0, 0, action);
        }

        /// <summary>
        /// 执行间隔
        /// </summary>
        public int ScheduleForever(int interval, Action action,int delay = 0)
        {
            // A repeat of -1 sets forever, so the task is kept after every run.
            return ScheduleByTime(delay, -1, interval, action);
        }

        private int ScheduleByTime(int delay, int repeat, int interval, Action action)
        {
            if (delay < 0)
            {
                throw new Exception("延时不能小于0");
            }
            if (interval < 0)
            {
                throw new Exception("间隔时间不能小于0");
            }
            var task = new Task();
            task.type = TaskType.Time;
            task.id = NextId();
            task.start = GetTotalTime();
            task.delay = delay;
            task.repeat = repeat;
            task.action = action;
            task.interval = interval;
            // Forever is fixed at creation, so a finite task whose repeat counter later drops
            // below zero still ends.
            task.forever = repeat < 0;
            _tasks.Add(task);
            return task.id;
        }

        /// <summary>
        /// 执行一次
        /// </summary>
        public int ScheduleByFrameOnce(int frame, Action action)
        {
             return ScheduleByFrame(frame, 0, 0, action);
        }
        /// <summary>
        /// Unlike time tasks, frame tasks skip the range checks and never set forever, so a
        /// negative repeat here still means one run.
        /// </summary>
        public int ScheduleByFrame(int frame, int repeat, int interval, Action action)
        {
            var task = new Task();
            task.type = TaskType.Frame;
            task.id = NextId();
            task.start = GetTotalFrame();
            task.delay = frame;
            task.repeat = repeat;
            task.action = action;
            task.interval = interval;
            _tasks.Add(task);
            return task.id;
        }


        public void Update()
        {
            // Survivors are gathered into a new list; tasks added from inside a callback during
            // Update join _tasks and run in the same pass.
            _tempTasks = new List<Task>();
            for (int i = 0; i < _tasks.Count; i++)
            {
                var task = _tasks[i];
                switch (task.type)
                {
                    case TaskType.Time:
                        DoTimeLogic(task);
                        break;

                    case TaskType.Frame:
                        DoFrameLogic(task);
                        break;
                }
            }
            // Tasks that were run and not copied forward are discarded by this swap.
            _tasks = _tempTasks;
        }


        private void DoTimeLogic(Task task)
        {
            var time = GetTotalTime();
            CommonLogic(task, time);

        }


        private void DoFrameLogic(Task task)
        {
            var frame = GetTotalFrame();
            CommonLogic(task, frame);
        }

        private void CommonLogic(Task task, int standard)
        {
            // A task is due once start + delay reaches the clock, so a delay of 0 is due at the
            // first Update after scheduling.
            if (task.start + task.delay <= standard)
            {
                if (task.action != null)
                {
                    // A throwing callback is only logged, so the other due tasks in this pass
                    // still run, and this run still counts toward repeat.
                    try
                    {
                        task.action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                        Debug.LogError("调度器执行回调异常" + e.Message + "\n" + e.StackTrace);
                    }
                }
                task.repeat--;
                if (task.repeat > 0 || task.forever)
                {
                    // With interval 0, a repeating task is due again at every Update.
                    task.delay = task.delay + task.interval;
                    _tempTasks.Add(task);
                }
            }
            else
            {
                _tempTasks.Add(task);
            }
        }
    }
}
