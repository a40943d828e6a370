/*
 * Reads and writes local files, either as plain text or as GZip data made with SharpZipLib. The
 * path and name overloads join the two with "/" and nothing else, so the directory must already
 * exist. CreateFileOfByte and ReadFileOfByte form a pair: the first compresses the UTF-8 text
 * through Compress(string), and the second expands it through DeCompressString. Most compression
 * helpers catch every error and return null or an empty string.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

/**
 * 功能描述： 本地文件的读写，以及GZip压缩与解压。
 * 
 */
public class IOWriteAndReadUtil
{
	public IOWriteAndReadUtil() 
	{

	}

	/*
	 * 功能描述：把字符串数据写到本地。
	 * 参数： 
	 * 	path：保存文件的路径
	 * 	name：保存文件的文件名
	 *	info：要存储的内容
	 */
	public static void CreateFileOfString(string path, string name, string info)
	{
		StreamWriter sw;
		FileInfo t = new FileInfo(path+"/"+name);
		// Any existing file is deleted first, so the call replaces the contents instead of
		// appending, and WriteLine adds a trailing newline.
		if(!t.Exists){
			sw = t.CreateText();
		}else{
			File.Delete(path+"/"+name);
			sw = t.CreateText();
		}
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}

	public static void CreateFileOfByte(string path, string name, string info)
	{
		string _path = path + "/" + name;
		if (File.Exists(_path))
		{
			File.Delete(_path);
		}

		FileStream fs = new FileStream(_path, FileMode.Create);
		// bts holds the GZip bytes of the UTF-8 encoding of info.
		byte[] bts = Compress(info);
		fs.Write(bts, 0, bts.Length);
		fs.Close();
		fs.Dispose();
	}

	public static bool CheckHasFile(string path, string name)
	{
		bool reslut = false;
		FileInfo t = new FileInfo(path+"/"+name);
		if(!t.Exists){
		}else{
			reslut = true;
		}
		return reslut;
	}

	/**
	 *功能： 读取本地文件，并且返回读到的文本
	 *参数： 
	 * 	path - 读取文件的路径
	 * 	name - 读取文件的名称
	 */
	public static string ReadFileOfString(string path, string name)
	{
		UnityEngine.Debug.Log (path + "            " + name);
		string _path = path + "/" + name;
		UnityEngine.Debug.Log (_path);
		// File.OpenText decodes as UTF-8 and throws if the file is missing, and nothing here
		// catches that.
		StreamReader sr = File.OpenText(_path);
		string _infoText = sr.ReadToEnd();
		sr.Close();
		sr.Dispose();
		
		return _infoText;
	}

	/**
	 *功能： 读取本地文件，并且返回读到的文本
	 *参数： 
	 * 	path - 读取文件的路径
	 * 
	 */
	public static string ReadFileOfString(string path)
	{
		StreamReader sr = File.OpenText(path);
		string _infoText = sr.ReadToEnd();
		sr.Close();
		sr.Dispose();
		return _infoText;
	}

	public static string ReadFileOfByte(string path, string name)
	{
		string _path = path + "/" + name;
		// The whole file is read into a buffer sized by its length and then decompressed, so data
		// that is not valid GZip yields string.Empty from DeCompressString.
		FileStream fs = new FileStream(_path, FileMode.Open);
		byte[] bts = new byte[fs.Length];
		fs.Read(bts, 0, (int)fs.Length);
		string debugString = DeCompressString(bts);
		fs.Close();
		fs.Dispose();
		
		return debugString;
	}


	/** 
	 * 删除文件
	 * 参数： 文件的路径和文件名
	 */
	public static void DeleteFile(string path, string name)
	{
		File.Delete(path + "/" + name);
	}

	public static byte[] Compress(byte[] surceFile)
	{
		try
		{
			MemoryStream ms = new MemoryStream();
			byte[] array = surceFile;
			ms.Close();
			ms.Dispose();
			ms = new MemoryStream();
			ms.Position = 0;
			ICSharpCode.SharpZipLib.GZip.GZipOutputStream outputStream = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(ms);
			outputStream.Write(array, 0, array.Length);
			// Closing the GZip stream writes its final block and trailer, so ms.ToArray is taken
			// only afterwards; MemoryStream.ToArray still works after the stream is closed.
			outputStream.Close();
			outputStream.Dispose();
			return ms.ToArray();
		}
		catch
		{
			return null;
		}
	}
	
	/// <summary>
	/// 字符串的压缩
	/// </summary>
	/// <param name="str">要压缩的字符串</param>
	public static byte[] Compress(string str)
	{
		try
		{
			MemoryStream ms = new MemoryStream();
			// StreamWriter writes UTF-8 without a byte order mark by default, and closing it
			// flushes the bytes into ms before ToArray.
			StreamWriter sw = new StreamWriter(ms);
			sw.Write(str);
			sw.Close();
			byte[] array = ms.ToArray();
			ms.Close();
			ms.Dispose();
			ms = new MemoryStream();
			ms.Position = 0;
			ICSharpCode.SharpZipLib.GZip.GZipOutputStream outputStream = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(ms);
			outputStream.Write(array, 0, array.Length);
			outputStream.Close();
			outputStream.Dispose();
			return ms.ToArray();
		}
		catch
		{
			return null;
		}
	}

	/** 
	 * GZip解压数据
	 */
	public static byte[] DeCompress(byte[] arrbts)
	{
		// On any failure, such as invalid GZip data or null input, the catch returns null instead.
		byte[] bts = new byte[0];
		try
		{
			using(MemoryStream stream = new MemoryStream())
			{
				stream.Write(arrbts,0,arrbts.Length);
				stream.Position = 0;
				using(GZipInputStream temp = new GZipInputStream(stream))
				{
					using(MemoryStream _stream = new MemoryStream())
					{
						// Output is copied 128 bytes at a time until Read returns 0 at the end of
						// the stream. For example, 300 bytes arrive as reads of 128, 128 and 44.
						byte[] bytes = new byte[128];
						while (true)
						{
							int sizeCount = temp.Read(bytes, 0, 128);//返回的是读取的字节数量
							if (sizeCount == 0)
							{
								break;
							}
							_stream.Write(bytes, 0, sizeCount);
						}
						temp.Close();
						stream.Close();
						
						_stream.Position = 0;
						byte[] rebytes = new byte[(int)_stream.Length];
						
						_stream.Read(rebytes,0,(int)_stream.Length);
						
						bts = rebytes;
					}
				}
			}
			return bts;
		}catch
		{
			return null;
		}
	}

	/** 
	 * GZip解压数据
	 */
	public static string DeCompressString(byte[] arrbts)
	{
		try
		{
			using(MemoryStream stream = new MemoryStream())
			{
				stream.Write(arrbts,0,arrbts.Length);
				stream.Position = 0;
				using(GZipInputStream temp = new GZipInputStream(stream))
				{
					using(MemoryStream _stream = new MemoryStream())
					{
						byte[] bytes = new byte[128];
						while (true)
						{
							int sizeCount = temp.Read(bytes, 0, 128);//返回的是读取的字节数量
							if (sizeCount == 0)
							{
								break;
							}
							_stream.Write(bytes, 0, sizeCount);
						}
						temp.Close();
						stream.Close();

						_stream.Position = 0;
						// StreamReader honours a byte order mark and otherwise decodes as UTF-8,
						// matching Compress(string).
						StreamReader sr = new StreamReader(_stream);
						return sr.ReadToEnd();
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Performs the same decompression with a 4096-byte buffer but has no catch, so bad input
	/// throws; the result is also written to the Unity log.
	/// </summary>
	public static string DeCompressString2(byte[] arrbts)
	{
		using(MemoryStream stream = new MemoryStream())
		{
			stream.Write(arrbts,0,arrbts.Length);
			stream.Position = 0;
			using(GZipInputStream temp = new GZipInputStream(stream))
			{
				using(MemoryStream _stream = new MemoryStream())
				{
					int count = 0;
					byte[] data = new byte[4096];
					while ((count = temp.Read(data, 0, data.Length)) != 0)
					{
						_stream.Write(data, 0, count);
					}
					byte[] tempBytes = _stream.ToArray();
					string str = ByteToString(tempBytes);
					UnityEngine.Debug.Log(str);
					return str;
				}
			} 
		}
	}

	public static string ByteToString(byte[] data)
	{
		string str = System.Text.Encoding.UTF8.GetString(data);
		return str;
	}
}
