/*
 * Runs the chat socket connection. ConnectServer opens TCP with a four-second wait, then starts a
 * background thread that loops: it sends queued text and then receives data. Every message in both
 * directions is framed as a 4-byte big-endian length followed by UTF-8 text. Received frames other
 * than "pong" are parsed as JSON and put on JsonsQue under Mylock, and decode drains that queue
 * into NetdataDecodeManger. SendSocketMsg writes on the calling thread, while SendRegister only
 * queues text for the background thread.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

public class NetManager {

	public bool IsConnected = false; //是否连接

	public Socket clientSocket = null; // 收数据用Socket

	public static object Mylock = new object();
    public Queue<JsonData> JsonsQue = new Queue<JsonData>(); //接收到的消息队列

	private static NetManager manager = new NetManager();
	
	public static NetManager SP {
		get {
			return manager;
		}
	}


    string ipString = string.Empty;

    public void ConnectServer()  // 客户端先连线到服务器
    {

        ChatManager.SP.run_Coroutine = false;
        threadrun = true;

        ipString = GameAppCs.SP.chatSocketServiceIP;

        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        IPAddress ip = IPAddress.Parse(ipString);    // 服务器IP地址

        IPEndPoint ip_end_point = new IPEndPoint(ip, int.Parse(GameAppCs.SP.chatSocketServicePort));   // 服务器端口
        
		// The callback sets IsConnected and sends the login. The wait only decides whether the
		// receive thread is started.
		IAsyncResult _connectResult = clientSocket.BeginConnect(ip_end_point,new AsyncCallback(CallBack_success),clientSocket);
        bool success = _connectResult.AsyncWaitHandle.WaitOne(4000);  //4秒的等待时间
        if (!success)
        {
            IsConnected = false;
        }
        else
        {
			new Thread(new ThreadStart(DoDataNet)){IsBackground = true}.Start();
        }

        FirstCDBack = true;
    }

    void CallBack_success(IAsyncResult c)  //连接网络的回调
    {
        IsConnected = true;
		NetDataSendManager.SP.SendLogin ();
    }



	public bool isPing = false;
	public bool FirstCDBack = false;


    /// <summary>
    /// 接收缓存
    /// </summary>
    List<byte> Cachedata = new List<byte>();

	/// <summary>
	/// Cleared by Close and when the server disconnects. The loop checks it once per pass, so a
	/// thread blocked in Receive leaves only when that call returns or throws.
	/// </summary>
	bool threadrun = true;
	/// <summary>
	/// Filled by SendRegister and emptied only by the background thread before each Receive.
	/// </summary>
	private Queue<string> sendQue = new Queue<string>();

	/// <summary>
	/// Each pass flushes sendQue, blocks in Receive for up to 40 KB, appends the bytes to Cachedata
	/// and cuts out each complete frame. A partial frame stays buffered for the next pass, and any
	/// exception closes the socket and ends the thread.
	/// </summary>
	void DoDataNet()
    {
		Socket sock = clientSocket;
		while (threadrun)
        {
			if(sock.Connected == false)
			{
				Debug.LogError("Failed to clientSocket server.");
				IsConnected = false;
				sock.Close();
				break;
			}

			try {
				
				sendQueMess(sock);

				byte[] result = new byte[1024 * 40];
				int receiveLength = sock.Receive(result);

                if (receiveLength <= 0)
                {
                    Debug.LogError("服务器断开连接");
                    IsConnected = false;
                    sock.Close();
                    threadrun = false;
                    break;
                }

				byte[] bs = new byte[receiveLength];
				Array.Copy(result,0,bs,0,receiveLength);
				lock (Cachedata) {
				Cachedata.AddRange(bs);

				// The first four bytes are a big-endian length, reversed on little-endian machines
				// before BitConverter reads them. E.g. header 00 00 00 05 followed by 5 bytes
				// yields one 5-byte payload and removes 9 bytes from the buffer; with only 3
				// payload bytes present, the loop waits for more.
				while(Cachedata.Count >= 4)
				{
					byte[] dataLengthBuffer = new byte[4];
					Array.Copy(Cachedata.ToArray(),dataLengthBuffer, 4);

					if (BitConverter.IsLittleEndian)
					{
						Array.Reverse(dataLengthBuffer);
					}
					int dataLength = BitConverter.ToInt32(dataLengthBuffer, 0);

					// A negative length throws into the catch below, which drops the connection.
					if (dataLength < 0)
					{
						throw new InvalidDataException("数据包长度无效:" + dataLength);
					}
					
					if (Cachedata.Count - 4 >= dataLength)
					{
						byte[] data = new byte[dataLength];
						Array.Copy(Cachedata.ToArray(), 4, data, 0, dataLength);
						EnquePack(data);
						Cachedata.RemoveRange(0, dataLength + 4); //将已经得到的数据包缓存移除
					}
                    else
                    {
                        break;
                    }
				}
				}

			}
			catch (Exception e) {
                Debug.LogError("接收或解析数据异常:"+ e.Message);
				IsConnected = false;
				sock.Close();
				break;
			}
		}
    }

    /// <summary>
    /// 将数据进队列
    /// </summary>
    private void EnquePack(byte[] data)
    {
		 
		string hex = BitConverter.ToString(data);
		string s = System.Text.Encoding.GetEncoding("UTF-8").GetString(data);

		// The literal "pong" only sets isPing. Every other payload must be valid JSON, or the
		// exception ends the receive loop.
		if(s == "pong")
		{
			isPing = true;
        }
        else
        {
			JsonData jd = JsonMapper.ToObject<JsonData>(s); // 解析成Json数据

            lock(Mylock)
            {
                JsonsQue.Enqueue(jd);
            }
        }
    }

    /// <summary>
    /// 读取消息队列的消息并对消息进行处理
    /// </summary>
    public void decode()
    {
		// Each queued message is an array: element 0 is passed as a string and element 1 as data
		// to DecodeCmd. The loop stops when the queue is empty.
		while (true)
        {
            if (JsonsQue.Count > 0)
            {
                lock (Mylock)
                {
                    JsonData mess = JsonsQue.Dequeue();

					NetdataDecodeManger.SP.DecodeCmd (mess [0].ToString (), mess [1]);

                }
            }
            else break;
        }
    }

 

	//发送消息
	public void SendSocketMsg(string str)
    {
        // Sends right away with the same framing as the receive side and waits up to five seconds
        // for BeginSend. A timeout or exception marks the connection down and closes the socket,
        // and when not connected the text is only logged and dropped.
        if(IsConnected)
        {
			if (clientSocket.Connected == false)
			{
                Debug.LogError("连接失败");
				IsConnected = false;
				clientSocket.Close();
				return;
			}

			try {

				Debug.Log("开始发送Socket协议 :" + str);
				
                // ASCIIEncoding.UTF8 is Encoding.UTF8, so the length counts UTF-8 bytes, not
                // characters; e.g. two Chinese characters make 6 bytes.
                byte[] data = ASCIIEncoding.UTF8.GetBytes(str);

                int len = data.Length;
				byte[] lengthBytes = BitConverter.GetBytes(len);
				if (BitConverter.IsLittleEndian)
				{
					Array.Reverse(lengthBytes);
				}
				List<byte> packdata = new List<byte>(lengthBytes.Length + data.Length);
				packdata.AddRange(lengthBytes);
				packdata.AddRange(data);
				
				byte[] b = packdata.ToArray();

                IAsyncResult _asyncSend = clientSocket.BeginSend(b,0,b.Length,0,new AsyncCallback(sendCallBack),clientSocket);
                bool success = _asyncSend.AsyncWaitHandle.WaitOne(5000);  //5秒的等待时间

                if (!success)
                {
                    Debug.LogError("发送没有连接到socket服务器");
                    IsConnected = false;
                    clientSocket.Close();

                }

			}
			catch (Exception) {

                IsConnected = false;
                if(clientSocket.Connected)
                    clientSocket.Close();

                Debug.LogError("发送异常");
			}
            

        }
        else
        {
            Debug.LogError("尚未连接，无法发送");
        }
    }
    /// <summary>
    /// Only queues the text; nothing goes out unless the background thread is running.
    /// </summary>
    public void SendRegister(string str)
    {
        sendQue.Enqueue(str);
    }

    //发送消息
    private void sendQueMess(Socket sock)
    {
        
		while (true)
        {
			if(sendQue.Count > 0)
			{
				string str = sendQue.Dequeue();
		
				Debug.LogError("队列发送 : " + str);

				try {
					
					Debug.LogError("开始发送 :" + str);
					
	                byte[] data = ASCIIEncoding.UTF8.GetBytes(str);
	
	                int len = data.Length;
					byte[] lengthBytes = BitConverter.GetBytes(len);
					if (BitConverter.IsLittleEndian)
					{
						Array.Reverse(lengthBytes);
					}
					List<byte> packdata = new List<byte>(lengthBytes.Length + data.Length);
					packdata.AddRange(lengthBytes);
					packdata.AddRange(data);
					
					byte[] b = packdata.ToArray();



	                IAsyncResult _asyncSend = sock.BeginSend(b,0,b.Length,0,new AsyncCallback(sendCallBack),sock);
	                bool success = _asyncSend.AsyncWaitHandle.WaitOne(5000);  //5秒的等待时间

	                if (!success)
	                {
	                    Debug.LogError("发送没有连接到socket服务器");
	                    IsConnected = false;
	                    sock.Close();

	                }

				}
				catch (Exception) {

	                IsConnected = false;
	                if(sock.Connected)
	                    sock.Close();

	                Debug.LogError("发送异常");
				}
			}
			else {break;}
		}
    }

    /// <summary>
    /// Any completed send marks the connection as up again.
    /// </summary>
    void sendCallBack(IAsyncResult result)
    {
        IsConnected = true;
	}
	
    /// <summary>
    /// Stops the receive loop at its next check, drops buffered partial data and closes the socket.
    /// clientSocket becomes null until ConnectServer creates a new one.
    /// </summary>
    public void Close()
    {
		lock (Cachedata) Cachedata.Clear();

        IsConnected = false;

		threadrun = false;

        if (clientSocket != null && clientSocket.Connected)
            clientSocket.Close();
        
        clientSocket = null;
    }


	public void clear(){
		
	}
}
