/*
 * Declares one callback that accepts an int from its caller.
 */
namespace TalveLor
{
    internal interface IIntegerReceiver
    {
        void Receive(int value);
    }
}
