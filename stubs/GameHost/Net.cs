// Stand-in for the game's main program (GameHost): its network layer. WiWWW does a real HTTP POST and
// TcpSocket a real TCP connection (frames: int32 length of what follows, int32 message id, protobuf
// bytes; big-endian). Their results wait in a queue until the host's frame loop hands them on.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Requests and reads run off the calling thread. Their callbacks and events run only on whichever
/// thread calls a Tick, in arrival order. The length field counts the id plus the body, so a
/// 10-byte body is sent with length 14 in an 18-byte frame. Any connect or read failure, including
/// a short read, closes the client and queues Disconnected.
/// </summary>
public static class WiWWWManager
{
    internal static readonly ConcurrentQueue<Action> m_qResult = new ConcurrentQueue<Action>();
    private static readonly HttpClient m_aClient = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

    public static WiWWW GetWWW() { return new WiWWW(m_aClient); }

    /// <summary>Runs the callbacks of finished requests (the host calls it on its frame loop).</summary>
    public static void Tick()
    {
        while (m_qResult.TryDequeue(out Action a))
            a();
    }
}

public class WiWWW
{
    public Action<string, string> OnRequestErrorCallBack;
    public Action<string, string> OnRequestPostFinishCallback;
    private readonly HttpClient m_aClient;

    internal WiWWW(HttpClient aClient) { m_aClient = aClient; }

    public void RequestPostJson(string strUrl, string strJson)
    {
        Task.Run(async () =>
        {
            try
            {
                var aResponse = await m_aClient.PostAsync(strUrl, new StringContent(strJson, Encoding.UTF8, "application/json"));
                aResponse.EnsureSuccessStatusCode();
                string strBody = await aResponse.Content.ReadAsStringAsync();
                WiWWWManager.m_qResult.Enqueue(() => OnRequestPostFinishCallback?.Invoke(strUrl, strBody));
            }
            catch (Exception e)
            {
                WiWWWManager.m_qResult.Enqueue(() => OnRequestErrorCallBack?.Invoke(e.Message, strUrl));
            }
        });
    }
}

namespace NetEngine
{
    public class MSGProtoBuf
    {
        public int IntMsgId;
        public byte[] Bytes;
    }

    public class TcpSocket
    {
        public enum EventType { Connected, Message, Disconnected }
        public static TcpSocket Instance = new TcpSocket();
        private readonly ConcurrentQueue<(EventType, MSGProtoBuf)> m_qEvent = new ConcurrentQueue<(EventType, MSGProtoBuf)>();
        private TcpClient m_aClient;
        private NetworkStream m_aStream;

        public void Connect(string strIp, int nPort)
        {
            new System.Threading.Thread(() =>
            {
                try
                {
                    m_aClient = new TcpClient();
                    m_aClient.Connect(strIp, nPort);
                    m_aStream = m_aClient.GetStream();
                    m_qEvent.Enqueue((EventType.Connected, null));
                    var aReader = new BinaryReader(m_aStream);
                    while (true)
                    {
                        int nLength = ReadInt(aReader);
                        int nId = ReadInt(aReader);
                        byte[] arr = aReader.ReadBytes(nLength - 4);
                        if (arr.Length != nLength - 4)
                            throw new EndOfStreamException();
                        m_qEvent.Enqueue((EventType.Message, new MSGProtoBuf { IntMsgId = nId, Bytes = arr }));
                    }
                }
                catch (Exception)
                {
                    m_aClient?.Close();
                    m_qEvent.Enqueue((EventType.Disconnected, null));
                }
            }) { IsBackground = true }.Start();
        }

        private static int ReadInt(BinaryReader aReader)
        {
            byte[] arr = aReader.ReadBytes(4);
            if (arr.Length != 4)
                throw new EndOfStreamException();
            return System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(arr);
        }

        public void SendMessage(int nMsgId, byte[] arrBody)
        {
            byte[] arr = new byte[8 + arrBody.Length];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(arr, 4 + arrBody.Length);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(arr.AsSpan(4), nMsgId);
            arrBody.CopyTo(arr, 8);
            lock (this)
                m_aStream.Write(arr, 0, arr.Length);
        }

        /// <summary>Hands the connection's results on, in order (the host calls it on its frame loop).</summary>
        public void Tick(Action aOnConnected, Action<MSGProtoBuf> aOnMessage, Action aOnDisconnected)
        {
            while (m_qEvent.TryDequeue(out var e))
            {
                if (e.Item1 == EventType.Connected) aOnConnected();
                else if (e.Item1 == EventType.Message) aOnMessage(e.Item2);
                else aOnDisconnected();
            }
        }
    }
}
