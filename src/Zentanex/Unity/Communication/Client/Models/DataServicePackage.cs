/*
 * Carries one data-service command with its text, identifier, refresh mode and optional result,
 * and converts it to and from a text-safe byte form for network transfer. ToArray writes the
 * fields in a fixed order, Base64-encodes the binary and returns the UTF-8 bytes of that text.
 * Create builds a new object from such bytes, while FillData loads them into an existing one. Both
 * must read the fields in the order ToArray writes them.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Zentanex.Unity.Communication.Client.Contracts;

namespace Zentanex.Unity.Communication.Client.Models
{
    [Serializable]
	public class DataServicePackage : IMessage,IResponseMessage
	{
		/// <summary>
		/// The strings start empty rather than null because BinaryWriter.Write throws on a null
		/// string, so a fresh package can be serialized at once.
		/// </summary>
		public DataServicePackage(){
			Command = string.Empty;
			CommandText = string.Empty;
			ID = Guid.Empty;
			RefreshMode = RefreshMode.StoreWins;

		}

		/// <summary>
		/// 数据库操作命令
		/// </summary>
		public string Command {
			get;
			set;
		}

		/// <summary>
		/// 数据库操作命令文本
		/// </summary>
		public string CommandText {
			get;
			set;
		}

		public ResultInfo Result {
			get;
			set;
		}
		public Guid ID {
			get;
			set;
		}

		/// <summary>
		/// 定义NRecover时的刷新方式
		/// </summary>
		public RefreshMode RefreshMode {
			get;
			set;
		}
			

		/// <summary>
		/// 创建一个NDataServicePackage对象，用于网络通信
		/// </summary>
		/// <param name="buffer">字节数组描述NDataServicePackage对象状态的信息</param>
		/// <returns>NDataServicePackage对象</returns>
		public static DataServicePackage Create (byte[] buffer)
		{
			buffer = Convert.FromBase64String (System.Text.Encoding.UTF8.GetString (buffer));
			MemoryStream ms = new MemoryStream (buffer);
			BinaryReader br = new BinaryReader (ms);
			DataServicePackage package = new DataServicePackage ();
			package.Command = br.ReadString ();
			package.CommandText = br.ReadString ();
			package.ID = new Guid (br.ReadString ());
			package.RefreshMode = (RefreshMode)br.ReadByte ();
			// A length of zero means no result was written, and Result then stays null; the same
			// happens when Result.ToArray returned an empty array.
			int length = br.ReadInt32 ();
			if (length != 0) {
				var resultBuffer = new byte[length];
				br.Read (resultBuffer, 0, length);
				package.Result = ResultInfo.Create (resultBuffer);
			}
			
			ms.Close ();
			br.Close ();
			buffer = null;
			return package;
		}

        /// <summary>
        /// 将该NDataServicePackage对象转换为可以用于网络通信的字节数组
        /// </summary>
        /// <returns>包含对象状态的字节数组</returns>
        public byte[] ToArray()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(Command);
            bw.Write(CommandText);
            bw.Write(ID.ToString());
            // RefreshMode is stored as a single byte and cast back from that byte when read.
            bw.Write((byte)RefreshMode);
            if (Result == null)
            {
                bw.Write(0);
            }
            else
            {
                var buffer = Result.ToArray();//频繁调用GC开销巨大
                bw.Write(buffer.Length);
                bw.Write(buffer);
            }
            
            byte[] buffer1 = ms.ToArray();
            // Base64 grows the payload by a third: 300 binary bytes become 400 characters, and
            // UTF-8 encoding of those ASCII characters keeps the count at 400.
            buffer1 = System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(buffer1));
            ms.Close();
            bw.Close();
            return buffer1;
        }

	

		/// <summary>
		///  通过描述该NDataServicePackage对象状态的字节数组构造该NDataServicePackage对象
		/// </summary>
		/// <param name="buffer">描述该NDataServicePackage对象状态的字节数组</param>
		public void FillData (byte[] buffer)
		{
			buffer = Convert.FromBase64String (System.Text.Encoding.UTF8.GetString (buffer));
			
			MemoryStream ms = new MemoryStream (buffer);
			BinaryReader br = new BinaryReader (ms);
			DataServicePackage package = new DataServicePackage ();
			this.Command = br.ReadString ();
			this.CommandText = br.ReadString ();
			this.ID = new Guid (br.ReadString ());
			this.RefreshMode = (RefreshMode)br.ReadByte ();
			int length = br.ReadInt32 ();
			if (length != 0) {
				byte[] resultBuffer = new byte[length];
				br.Read (resultBuffer, 0, length);
				this.Result = ResultInfo.Create (resultBuffer);
			}
			buffer = null;
			ms.Close ();
			br.Close ();
		}
	}
}
