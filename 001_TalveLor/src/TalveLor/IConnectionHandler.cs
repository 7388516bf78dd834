/*
 * Declares a handler that is given a named stream with both of its endpoints, and that can be
 * stopped.
 */
using System.IO;
using System.Net;

namespace TalveLor
{
    internal interface IConnectionHandler
    {
        void Stop();

        void Handle(string name, EndPoint localEndPoint, EndPoint remoteEndPoint, Stream stream);
    }
}
