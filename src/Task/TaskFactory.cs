/*
 * Maps a TaskType to a new ITask instance; callers then set a callback and call Execute. Each call
 * creates a fresh task, and an unhandled type returns null.
 */
using ZenroTor.Interface1;
using ZenroTor.Model;

namespace ZenroTor.Task
{
    static class TaskFactory
    {
        public static ITask CreateTask(TaskType taskType)
        {
            ITask task = null;

            switch (taskType)
            {
                case TaskType.TaskTypeLogin:
                    task = new LoginTask();
                    break;

                case TaskType.TaskUpload:
                    task = new UploadTask();
                    break;
                case TaskType.TaskGet:
                // Both GET and POST map to GetTask, which only issues a GET.
                case TaskType.TaskPost:
                    task = new GetTask();
                    break;
                case TaskType.TaskDownLoad:
                    task = new DownLoadTask();
                    break;
            }

            return task;
        }
    }
}
