/*
 * Enumerates the task kinds: login, upload, get, post and download.
 */
namespace ZenroTor.Model
{
    internal enum TaskType
    {
        TaskTypeLogin,
        TaskUpload,
        TaskGet,
        TaskPost,
        TaskDownLoad
    }
}
