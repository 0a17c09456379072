/*
 * Cuts complete HTTP responses out of the shared messageQueue byte buffer, so responses that
 * arrive joined together or split across reads are separated. ProcessQueueToPackage parses one
 * header block and body at a time and removes the consumed bytes. It stops when the remaining
 * bytes hold no full header or body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zentanex.Unity.Communication.Client.Models;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// http响应内容封装，用于解决粘包问题
    /// </summary>
	public class HttpPackageManager:  PackageManagerBase 
	{
		public HttpPackageManager ()
		{
            
		}        

	
		protected override object[] ProcessQueueToPackage()
		{
            List<HttpResponse> responseList = new List<HttpResponse>();
			while (true) {
                //queue.ToArray是GC量很大的操作，性能不高
				byte[] bf = messageQueue.ToArray ();
				String str = Encoding.UTF8.GetString (bf);
				int headerIndex = str.IndexOf ("\r\n\r\n");

				//header完整
				if (headerIndex != -1) {   

					System.IO.TextReader reader = new System.IO.StringReader (str.Substring(0,headerIndex));
					string responseLine = reader.ReadLine ();
                    var response = new HttpResponse();
					response.Headers = new Dictionary<string, string> ();
                    response.responseLine = responseLine;
					// The status is the second space-separated token of the status line: "HTTP/1.1
					// 200 OK" gives 200.
					int status = int.Parse (responseLine.Split (' ') [1]);                   
                    response.status = status; //设置状态

                   

					while (responseLine != null) {
						responseLine = reader.ReadLine();
						if (responseLine != null) {
							string[] headerParts = responseLine.Split (new char[] { ':' }, 2);
							response.Headers [headerParts [0].ToLower()] = headerParts [1];
						}
					}
					// Header names are stored in lower case; a response without a content-length
					// header throws KeyNotFoundException here.
					int contentLength = int.Parse (response.Headers ["content-length"]);					
					// The 4 covers the blank-line separator. With headerIndex 40 and
					// content-length 10, 54 bytes must be queued; the body is bytes 44 to 53, and
					// all 54 bytes are then dequeued.
					if (headerIndex + contentLength +4 <= bf.Length) {

						response.Data = bf.Skip (headerIndex + 4).Take (contentLength).ToArray ();
                        responseList.Add(response);
						//移除queue中的数据            
						for (int i = 0; i < headerIndex + contentLength +4; i++) {
							messageQueue.Dequeue ();
						}
					} else {
						break;
					}
				} else {
					break;
				}
			}
                return responseList.ToArray();
		}
	}
}
