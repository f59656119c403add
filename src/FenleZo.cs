/*
 * Runs each operation as a task from TaskFactory chosen by a TaskType value, passing along the
 * caller's input object. Each method gives the task the callback stored at construction, then
 * executes it and casts its object result. When the factory returns null, the methods return
 * false, or an empty string from DoGet.
 */
using ZenroTor.Interface1;
using ZenroTor.Model;
using ZenroTor.Task;

namespace ZenroTor
{
    public class FenleZo
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor and passed to every task before it executes.
        /// </summary>
        private IMessageCallback _callback;

        #endregion //Fields
        #region Ctors

        public FenleZo(IMessageCallback callback)
        {
            _callback = callback;
        }
        #endregion //Ctors

        #region Methods

        public bool Login()
        {
            ITask task = TaskFactory.CreateTask(TaskType.TaskTypeLogin);
            if (task != null)
            {
                task.SetCallback(_callback);
                // Login passes no input; the direct cast throws if Execute returns another type,
                // and success means a non-null result.
                LoginDataInfo result = (LoginDataInfo)task.Execute(null);
                return result != null;
            }
            return false;
        }

        public bool Upload(object dataInfo)
        {
            ITask task = TaskFactory.CreateTask(TaskType.TaskUpload);
            if (task != null)
            {
                task.SetCallback(_callback);
                // Unboxing cast: Execute must return a boxed bool here.
                return (bool)task.Execute(dataInfo);
            }
            return false;
        }

        public string DoGet(object dataInfo)
        {

            ITask task = TaskFactory.CreateTask(TaskType.TaskGet);
            if (task != null)
            {
                task.SetCallback(_callback);
                return (string)task.Execute(dataInfo);
            }
            return "";
        }


        public bool DownLoad(object dataInfo)
        {
            ITask task = TaskFactory.CreateTask(TaskType.TaskDownLoad);
            if (task != null)
            {
                task.SetCallback(_callback);
                task.Execute(dataInfo);
                // Execute's result is ignored, so true means only that a task existed and Execute
                // returned without throwing.
                return true;
            }
            return false;
        }

        public bool DoPost(object dataInfo)
        { 
            ITask task = TaskFactory.CreateTask(TaskType.TaskPost);
            if (task != null)
            {
                task.SetCallback(_callback);
                // Success means the returned string differs from the empty string.
                return (string)task.Execute(dataInfo) != "";
            }
            return false;
        }


        #endregion // Methods
    }
}
