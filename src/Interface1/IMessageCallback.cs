/*
 * Contract for a receiver of posted text messages.
 */
namespace ZenroTor.Interface1
{
    public interface IMessageCallback
    {
        void PostMessageString(string message);
    }
}
