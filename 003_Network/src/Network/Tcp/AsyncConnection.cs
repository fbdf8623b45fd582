/*
 * Wraps a TCP socket with Begin/End asynchronous calls and delegate callbacks. Create resolves the
 * host, waiting up to one second, and makes a socket of the first address's family.
 * CreateConnection starts BeginConnect, whose callback reports the result through CallbackCreated,
 * starts the receive loop and then signals initial send readiness. AsyncCallbackReceived hands
 * each chunk to the received handler and re-arms the receive; zero bytes or socket errors go to
 * CloseForAsyncThread, which clears _closedHandler before invoking it. Send allows one outstanding
 * send, tracked by _sending. These callbacks run on the threads where socket operations complete.
 */
using System;
using System.Net;
using System.Net.Sockets;
using OwlLibForUnity.Log;

namespace OwlLibForUnity.Network.Tcp
{
    /// <summary>
    /// Async Connection
    /// </summary>
    public class AsyncConnection
    {
        /// <summary>
        /// The client argument is null when the connection attempt failed.
        /// </summary>
        public delegate void CallbackCreated(AsyncConnection client, IAsyncResult connectAsyncResult);
        /// <summary>
        /// sendAsyncResult is null for the readiness signal right after connecting, and is the
        /// send's result after each completed send.
        /// </summary>
        public delegate void CallbackSendReady(AsyncConnection client, IAsyncResult sendAsyncResult);
        // param int return : recved transferred size
        public delegate int CallbackReceived(AsyncConnection client, byte[] buffer, int offset, int receivedSize);
        public delegate void CallClosed(AsyncConnection client);

        private Socket _socket;

        /// <summary>
        /// One buffer, sized by socketReceiveBufferSize, is reused for every receive.
        /// </summary>
        private byte[] _socketReceiveBuffer;

        private readonly CallbackSendReady _sendReadyHandler;
        private readonly CallbackReceived _receivedHandler;
        /// <summary>
        /// Not readonly because CloseForAsyncThread clears it so later close paths skip the
        /// handler.
        /// </summary>
        private CallClosed _closedHandler;

        /// <summary>
        /// While true, Send returns null without sending; AsyncCallbackSended resets it after
        /// EndSend succeeds.
        /// </summary>
        private bool _sending;

        /// <summary>
        /// Returns BeginSend's IAsyncResult, or null when a send is still pending or the socket
        /// throws synchronously.
        /// </summary>
        public IAsyncResult Send(byte[] buffer, int offset, int size)
        {
            try
            {
                if (_sending)
                {
                    return null;
                }
                _sending = true;

                return _socket.BeginSend(
                    buffer,
                    offset,
                    size,
                    SocketFlags.None,
                    AsyncCallbackSended,
                    _socket);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            return null;
        }

        public void Close(int timeout = 0)
        {
            // Passes the timeout to Socket.Close; this path does not invoke the closed handler
            // itself.
            _socket.Close(timeout);
        }

        public bool IsConnected()
        {
            // Socket.Connected reflects the state as of the most recent I/O operation, not a live
            // probe.
            return _socket.Connected;
        }

        /// <summary>
        /// Starts a lookup whose result is discarded; a synchronous exception is logged and gives
        /// null.
        /// </summary>
        static IAsyncResult GetHostAddress(string host)
        {
            try
            {
                return Dns.BeginGetHostAddresses(host, result => { try { Dns.EndGetHostAddresses(result); } catch (Exception) { } }, host);
            }
            catch (Exception e)
            {
                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "AsyncConnection.GetHostAddress, message : {0}, exception : {1}", e.Message, e);
                return null;
            }
        }

        public static IAsyncResult Create(string host, int port, int conectionBufferSize, int socketReceiveBufferSize, CallbackCreated createdResult, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            // Filled in by the lookup callback; it stays null if EndGetHostAddresses throws.
            IPAddress[] addressList = null;
            try
            {
                var async = Dns.BeginGetHostAddresses(host, (IAsyncResult result) => { try { addressList = Dns.EndGetHostAddresses(result); } catch (Exception) { addressList = null; } }, host);
                // Blocks the calling thread up to 1000 ms; on timeout no socket is created and
                // null is returned.
                if (!async.AsyncWaitHandle.WaitOne(1000))
                {
                    Logger.Instance.Write(LogTypes.WARNING, 0, "AsyncConnection.Create, BeginGetHostAddresses AsyncWaitHandle Timeout");
                    return null;
                }
                if (!async.IsCompleted)
                {
                    Logger.Instance.Write(LogTypes.WARNING, 0, "AsyncConnection.Create, BeginGetHostAddresses IsCompleted false");
                    return null;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "AsyncConnection.Create, BeginGetHostAddresses, message : {0}, exception : {1}", e.Message, e);
                return null;
            }

            Socket newSocket = null;
            try
            {
                // Without resolved addresses the socket falls back to IPv4.
                if (addressList == null || addressList.Length == 0)
                {
                    newSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    // Only the first address's family is used; BeginConnect still receives the
                    // host name.
                    newSocket = new Socket(addressList[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "AsyncConnection.Create, Create Socket exception, message : {0}, exception : {1}", e.Message, e);
                return null;
            }            

            return CreateConnection(newSocket, host, port, conectionBufferSize, socketReceiveBufferSize, createdResult, sendReadyHandler, receivedHandler, closedHandler);
        }

        private static IAsyncResult CreateConnection(Socket socket, string host, int port, int conectionBufferSize, int socketReceiveBufferSize, CallbackCreated createdResult, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            // The client is built before connecting so the completion callback can hand it to
            // createdResult.
            AsyncConnection client = new AsyncConnection(socket, conectionBufferSize, socketReceiveBufferSize, sendReadyHandler, receivedHandler, closedHandler);

            try
            {
                return socket.BeginConnect(host, port, 
                    result =>
                    {
                        try
                        {
                            // Either connect failure closes the socket and reports a null client
                            // to createdResult.
                            socket.EndConnect(result);
                        }
                        catch (SocketException)
                        {
                            socket.Close();
                            client = null;

                            createdResult.Invoke(null, result);
                            return;
                        }
                        catch (ObjectDisposedException)
                        {
                            socket.Close();
                            client = null;

                            createdResult.Invoke(null, result);
                            return;
                        }

                        // createdResult runs before the first receive is posted, so it can prepare
                        // state before any data arrives.
                        createdResult.Invoke(client, result);
                        
                        try
                        {
                            // The client is the async state so the static receive callback can
                            // find its socket and buffer.
                            socket.BeginReceive(
                                client._socketReceiveBuffer,
                                0,
                                client._socketReceiveBuffer.Length,
                                SocketFlags.None,
                                AsyncCallbackReceived,
                                client);
                        }
                        catch (SocketException)
                        {
                            client.CloseForAsyncThread();
                            return;
                        }
                        catch (ObjectDisposedException)
                        {
                            client.CloseForAsyncThread();
                            return;
                        }

                        // Readiness is signalled only once the receive loop has started, using a
                        // null result to mark the initial call.
                        client._sendReadyHandler(client, null);
                    },
                    socket);
            }
            catch (SocketException)
            {
                // When BeginConnect throws synchronously, createdResult is never called and the
                // caller sees only null.
                socket.Close();
                return null;
            }
            catch (Exception)
            {
                socket.Close();
                return null;
            }            
        }

        void CloseForAsyncThread()
        {
            // Capturing and clearing the field before closing means a second call finds null and
            // only closes the socket again.
            var handler = _closedHandler;
            _closedHandler = null;
            _socket.Close();

            if (handler != null)
                handler(this);
        }

        void AsyncCallbackSended(IAsyncResult ar)
        {
            var s = ar.AsyncState as Socket;
            try
            {
                s.EndSend(ar);

                // Cleared before the handler runs so the handler can call Send again.
                _sending = false;

                _sendReadyHandler(this, ar);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        static void AsyncCallbackReceived(IAsyncResult asyncResult)
        {
            var client = asyncResult.AsyncState as AsyncConnection;
            try
            {
                var receivedBufferSize = client._socket.EndReceive(asyncResult);
                // Zero bytes means the peer closed the connection, so the close path runs instead
                // of another receive.
                if (receivedBufferSize == 0) { client.CloseForAsyncThread(); return; }

                // The buffer is overwritten by the next receive, which starts only after this
                // handler returns, so the handler must copy any bytes it keeps.
                client._receivedHandler(client, client._socketReceiveBuffer, 0, receivedBufferSize);

                // Re-posting from inside the callback keeps exactly one receive outstanding.
                client._socket.BeginReceive(
                    client._socketReceiveBuffer,
                    0,
                    client._socketReceiveBuffer.Length,
                    SocketFlags.None,
                    AsyncCallbackReceived,
                    client);
            }
            catch (SocketException)
            {
                client.CloseForAsyncThread();
            }
            catch (ObjectDisposedException)
            {
                client.CloseForAsyncThread();
            }
        }

        /// <summary>
        /// Private; instances are made only through Create and CreateConnection.
        /// </summary>
        AsyncConnection(Socket socket, int conectionBufferSize, int socketReceiveBufferSize, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            _sendReadyHandler = sendReadyHandler;
            _receivedHandler = receivedHandler;
            _closedHandler = closedHandler;

            _socketReceiveBuffer = new byte[socketReceiveBufferSize];

            _socket = socket;
        }

        ~AsyncConnection()
        {
            // The finalizer closes the socket if the object is collected without Close.
            _socket.Close();
        }
    }
}
