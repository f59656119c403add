/*
 * Contract for turning a response string into an untyped parsed object.
 */
namespace ZenroTor.Interface1
{
    internal interface IDataParser
    {
        object ParseResponseString(string responseString);
    }
}
