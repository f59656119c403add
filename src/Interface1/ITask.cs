/*
 * Task contract that takes a message callback and executes with an untyped parameter and result.
 */
namespace ZenroTor.Interface1
{
    internal interface ITask
    {
        void SetCallback(IMessageCallback callback);
        object Execute(object parameter);
    }
}
