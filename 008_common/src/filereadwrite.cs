/*
 * Sends files and commands to a remote host over TCP, on port 15996 or 15999 depending on the
 * method. Each exchange opens a new connection and writes a header of tagged fields, padded with
 * spaces to a fixed width. The file methods then stream the file in 16384-byte blocks, and every
 * exchange ends by reading a short reply that must parse as a bool. The send methods return true
 * only when the reply parses as true, so a refusal, a timeout, a lost connection and an unreadable
 * reply all give false. FilePaths carries the path to open and the length written into the header.
 */
using System.Net.Sockets;
using System.IO;

namespace common
{
	public class FileReadWrite
	{
		public FileReadWrite()
		{}

		public FilePaths _filePath;
		public bool FileWrite(string parahostName,FilePaths parafilePath,string filename,string dlid)
		{
			FileStream f;
			try
			{
				// The file is opened before connecting, so a missing or locked file returns false
				// without touching the network.
				f=new FileStream(parafilePath.filePath,FileMode.Open,FileAccess.Read,FileShare.Read);
			}
			catch
			{
				return false;
			}
			try
			{
				TcpClient client = new TcpClient(parahostName,15996);
				client.ReceiveTimeout=20000;
				NetworkStream nStream = client.GetStream();
				nStream.WriteTimeout=20000;
				if(nStream.CanWrite)
				{
					// The LEN field comes from parafilePath.fileLeng as the caller filled it,
					// while the body loop below sends the file's actual length.
					string szSend="<LEN>"+parafilePath.fileLeng.ToString()+"<LEN-END><NAME>"+filename+"<NAME-END><UPDATEID>"+dlid+"<UPDATEID-END>";
					int pFill=szSend.Length;
					// The header is padded to 120 characters, so a 70-character header gets 50
					// spaces; one of 120 or more is sent as is.
					for(int j=pFill;j<120;j++)
					{
						szSend+=" ";
					}
					int pCount=szSend.Length;

					byte[] sendData=System.Text.Encoding.ASCII.GetBytes(szSend);
					nStream.Write(sendData, 0,sendData.Length);
					System.Threading.Thread.Sleep(100);
				}
				else
				{
					f.Close();
					return false;
				}
				////////////send file data
				long writeSum=0;
				long pFLength=f.Length;
				// Full 16384-byte blocks go out while more than that remains, then one block of
				// the exact remainder; a 40000-byte file goes as 16384, 16384 and 7232 bytes. An
				// empty file sends no body.
				while(f.Length>0 && writeSum<pFLength)
				{
					if(nStream.CanWrite)
					{
						if(pFLength-writeSum>16384)
						{
							byte[] sendData=new byte[16384];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=writeSum+16384;
						}
						else
						{
							byte[] sendData=new byte[pFLength-writeSum];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=pFLength;
						}
					}
					else
					{
						f.Close();
						return false;
					}
				}
				byte[] readData=new byte[5];
				// At most 5 bytes are read, which is enough for "True" or "False"; if no reply
				// arrives within the 20-second ReceiveTimeout, the read throws and the method
				// returns false.
				int j2=nStream.Read(readData,0,readData.Length);
				f.Close();
				nStream.Close();
				client.Close();
				bool pReceive=false;

				string pYesOrNo=string.Empty;
				pYesOrNo=System.Text.Encoding.Default.GetString(readData,0,j2);
				if(pYesOrNo!="" && pYesOrNo!=null)
				{
					// bool.Parse throws on any text other than true or false, ignoring case and
					// surrounding spaces, and the catch below turns that into false.
					if(bool.Parse(pYesOrNo))
					{
						pReceive=true;
					}
					else
					{
						pReceive=false;
					}
				}
				else
				{
					pReceive=false;
				}

				return pReceive;
			}
			catch
			{
				// This catch also covers a failed connection, and it closes the file opened above.
				f.Close();
				return false;
			}
		}

		/// <summary>
		/// Sends a command with no file body on port 15996. The header is padded to 60 characters,
		/// the length the server routes to its IP-MAC cancel.
		/// </summary>
		public bool SendColseIPMAC(string dbip,string scomm,string dlip)
		{
			int SERVER_PORT=15996;
			bool pbs=true;
			try
			{
				TcpClient client = new TcpClient(dbip,SERVER_PORT);
				string szSend="<IPMAC>"+dlip+"<IPMAC-END><COMMAND>"+scomm+"<COMMAND-END>";
				int pFill=szSend.Length;
				for(int j=pFill;j<60;j++)
				{
					szSend+=" ";
				}
				// Uses the ANSI code page instead of ASCII, so multibyte characters can make the
				// byte count exceed 60.
				byte[] sendData=System.Text.Encoding.Default.GetBytes(szSend);

				NetworkStream nStream = client.GetStream();
				// The 20-second timeout is set before the Read below, so a silent server makes
				// that Read throw and the method return false.
				client.ReceiveTimeout=20000;
				
				nStream.Write(sendData, 0,sendData.Length);
				sendData=new byte[5];

				// A zero-byte read, when the server closes without replying, gives an empty string
				// and so false.
				int readnum=nStream.Read(sendData, 0,sendData.Length);
				client.Close();

				string pYesOrNo=string.Empty;
				pYesOrNo=System.Text.Encoding.Default.GetString(sendData,0,readnum);
				if(pYesOrNo!="" && pYesOrNo!=null)
				{
					if(bool.Parse(pYesOrNo))
					{
						pbs=true;
					}
					else
					{
						pbs=false;
					}
				}
				else
				{
					pbs=false;
				}

				return pbs;
			}
			catch
			{
				return false;
			}

		}

		//Stakeout

		public bool FileWriteStakeout(string scommand,string parahostName,FilePaths parafilePath,string filename,string sid)
		{
			// Works like FileWrite, but on port 15999, with a COMMAND field first and the header
			// padded to 170 characters.
			FileStream f;
			try
			{
				f=new FileStream(parafilePath.filePath,FileMode.Open,FileAccess.Read,FileShare.Read);
			}
			catch
			{
				return false;
			}
			try
			{
				TcpClient client = new TcpClient(parahostName,15999);
				client.ReceiveTimeout=20000;
				NetworkStream nStream = client.GetStream();
				nStream.WriteTimeout=20000;
				if(nStream.CanWrite)
				{
					string szSend="<COMMAND>"+scommand+"<COMMAND-END><LEN>"+parafilePath.fileLeng.ToString()+"<LEN-END><NAME>"+filename+"<NAME-END><UPDATEID>"+sid+"<UPDATEID-END>";
					int pFill=szSend.Length;
					for(int j=pFill;j<170;j++)
					{
						szSend+=" ";
					}
					int pCount=szSend.Length;

					// Unlike the header-only sends, this header is ASCII-encoded, so any non-ASCII
					// character in filename or scommand is sent as "?" and the byte count stays
					// equal to the padded length.
					byte[] sendData=System.Text.Encoding.ASCII.GetBytes(szSend);
					nStream.Write(sendData, 0,sendData.Length);
					System.Threading.Thread.Sleep(100);
				}
				else
				{
					f.Close();
					return false;
				}
				////////////send file data
				long writeSum=0;
				long pFLength=f.Length;
				while(f.Length>0 && writeSum<pFLength)
				{
					if(nStream.CanWrite)
					{
						if(pFLength-writeSum>16384)
						{
							byte[] sendData=new byte[16384];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=writeSum+16384;
						}
						else
						{
							byte[] sendData=new byte[pFLength-writeSum];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=pFLength;
						}
					}
					else
					{
						f.Close();
						return false;
					}
				}
				byte[] readData=new byte[5];
				int j2=nStream.Read(readData,0,readData.Length);
				f.Close();
				nStream.Close();
				client.Close();
				bool pReceive=false;

				string pYesOrNo=string.Empty;
				pYesOrNo=System.Text.Encoding.Default.GetString(readData,0,j2);
				if(pYesOrNo!="" && pYesOrNo!=null)
				{
					if(bool.Parse(pYesOrNo))
					{
						pReceive=true;
					}
					else
					{
						pReceive=false;
					}
				}
				else
				{
					pReceive=false;
				}

				return pReceive;
			}
			catch
			{
				f.Close();
				return false;
			}
		}
		/// <summary>
		/// Sends a header-only command on port 15999 in the 170-character layout of
		/// FileWriteStakeout, with an empty LEN field and NAME built from sid; for sid "7", NAME is
		/// "7.ini " with a trailing space inside the tags.
		/// </summary>
		public bool SendColseStakeout(string sdbserver,string scomm,string sid)
		{
			bool pReceive=false;

			int SERVER_PORT=15999;

			try
			{
				TcpClient client = new TcpClient(sdbserver,SERVER_PORT);
				string szSend="<COMMAND>"+scomm+"<COMMAND-END><LEN><LEN-END><NAME>"+sid+".ini <NAME-END><UPDATEID>"+sid+"<UPDATEID-END>";
				int pFill=szSend.Length;
				for(int j=pFill;j<170;j++)
				{
					szSend+=" ";
				}
				byte[] sendData=System.Text.Encoding.Default.GetBytes(szSend);

				NetworkStream nStream = client.GetStream();
				// This exchange waits up to 30 seconds and accepts up to 10 reply bytes, where
				// SendColseIPMAC waits 20 seconds and reads 5.
				client.ReceiveTimeout=30000;

				nStream.Write(sendData, 0,sendData.Length);
				sendData=new byte[10];

				int readnum=nStream.Read(sendData, 0,sendData.Length);
				client.Close();

				string pYesOrNo=string.Empty;
				pYesOrNo=System.Text.Encoding.Default.GetString(sendData,0,readnum);
				if(pYesOrNo!="" && pYesOrNo!=null)
				{
					if(bool.Parse(pYesOrNo))
					{
						pReceive=true;
					}
					else
					{
						pReceive=false;
					}
				}
				else
				{
					pReceive=false;

				}

				return pReceive;
			}
			catch
			{
				return false;
			}
		}
		//white
		public bool SendFileWhite(string parahostName,FilePaths parafilePath,string filename)
		{
			FileStream f;
			try
			{
				// Same transfer as FileWrite, but on port 15999, with only LEN and NAME in the
				// 120-character header and a reply of up to 10 bytes.
				f=new FileStream(parafilePath.filePath,FileMode.Open,FileAccess.Read,FileShare.Read);
			}
			catch
			{
				return false;
			}
			try
			{
				TcpClient client = new TcpClient(parahostName,15999);
				client.ReceiveTimeout=20000;
				NetworkStream nStream = client.GetStream();
				nStream.WriteTimeout=20000;
				if(nStream.CanWrite)
				{
					string szSend="<LEN>"+parafilePath.fileLeng.ToString()+"<LEN-END><NAME>"+filename+"<NAME-END>";
					int pFill=szSend.Length;
					for(int j=pFill;j<120;j++)
					{
						szSend+=" ";
					}
					int pCount=szSend.Length;

					byte[] sendData=System.Text.Encoding.ASCII.GetBytes(szSend);
					nStream.Write(sendData, 0,sendData.Length);
					System.Threading.Thread.Sleep(100);
				}
				else
				{
					f.Close();
					return false;
				}
				////////////send file data
				long writeSum=0;
				long pFLength=f.Length;
				while(f.Length>0 && writeSum<pFLength)
				{
					if(nStream.CanWrite)
					{
						if(pFLength-writeSum>16384)
						{
							byte[] sendData=new byte[16384];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=writeSum+16384;
						}
						else
						{
							byte[] sendData=new byte[pFLength-writeSum];
							f.Read(sendData,0,sendData.Length);
							nStream.Write(sendData, 0,sendData.Length);
							writeSum=pFLength;
						}
					}
					else
					{
						f.Close();
						return false;
					}
				}
				byte[] readData=new byte[10];
				int j2=nStream.Read(readData,0,readData.Length);
				f.Close();
				nStream.Close();
				client.Close();
				bool pReceive=false;

				string pYesOrNo=string.Empty;
				pYesOrNo=System.Text.Encoding.Default.GetString(readData,0,j2);
				if(pYesOrNo!="" && pYesOrNo!=null)
				{
					if(bool.Parse(pYesOrNo))
					{
						pReceive=true;
					}
					else
					{
						pReceive=false;
					}
				}
				else
				{
					pReceive=false;
				}

				return pReceive;
			}
			catch
			{
				f.Close();
				return false;
			}


		}
		public bool FileRead()
		{
			// Returns true without reading anything.
			return true;
		}
		/// <summary>
		/// Holds the file to send: filePath is opened for reading and fileLeng is written into the
		/// LEN field. The MarshalAs attributes fix the three time strings at 128 characters inline
		/// only when the struct is marshalled to unmanaged code, and the send methods here read
		/// neither those strings nor the attributes.
		/// </summary>
		public struct FilePaths
		{
			public FilePaths(string filePath,long fileLeng,string ctime,string mtime,string atime)
			{
				this.filePath=filePath;
				this.fileLeng=fileLeng;

				this.ctime=ctime;
				this.mtime=mtime;
				this.atime=atime;
			}
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=128)]
			public string ctime;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=128)]
			public string mtime;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=128)]
			public string atime;
			public string filePath;
			public long fileLeng;
		}
	}
}
