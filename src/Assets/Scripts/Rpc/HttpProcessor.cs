/*
 * Serves one HTTP request on one TcpClient. process reads the request line, then the headers up to
 * the blank line, and hands GET and POST to HttpServer with this object, so the server writes
 * through outputStream. Any other method or any thrown error is answered with a 404, then the
 * stream is flushed and the socket closed. Both streams wrap the same network stream. Input is
 * read byte by byte so a POST body can be taken by exact length.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Rpc
{
    /// <summary>
    /// 处理一个http连接：读请求行和请求头，把GET/POST交给HttpServer，最后关闭连接。
    /// 在连接线程上运行（HttpServer.listen 为每个连接开一个线程）。
    /// </summary>
    public class HttpProcessor
    {
        /// <summary>
        /// POST bodies above this many bytes are refused by throwing, which process turns into a
        /// 404.
        /// </summary>
        private const int MaxPostSize = 10 * 1024 * 1024; // 10MB

        public TcpClient socket;
        public HttpServer srv;

        private Stream inputStream;
        public StreamWriter outputStream;

        public string http_method;
        public string http_url;
        public Hashtable httpHeaders = new Hashtable();

        public HttpProcessor(TcpClient s, HttpServer srv)
        {
            this.socket = s;
            this.srv = srv;
        }

        /// <summary>
        /// 读到 \n 为止，去掉 \r
        /// </summary>
        private string streamReadLine(Stream stream)
        {
            StringBuilder data = new StringBuilder();
            while (true)
            {
                // Each byte becomes one char, so multibyte UTF-8 characters in the request line or
                // headers arrive as separate characters.
                int next_char = stream.ReadByte();
                if (next_char == '\n') { break; }
                if (next_char == '\r') { continue; }
                // End of stream returns what was read so far, which may be an empty string.
                if (next_char == -1) { break; }
                data.Append(Convert.ToChar(next_char));
            }
            return data.ToString();
        }

        public void process()
        {
            // 直接用网络流读，不用StreamReader，因为POST的内容要按字节读
            inputStream = new BufferedStream(socket.GetStream());
            // UTF8Encoding(false) writes no byte-order mark ahead of the status line.
            outputStream = new StreamWriter(new BufferedStream(socket.GetStream()), new UTF8Encoding(false));
            try
            {
                parseRequest();
                readHeaders();
                if (http_method.Equals("GET"))
                {
                    handleGETRequest();
                }
                else if (http_method.Equals("POST"))
                {
                    handlePOSTRequest();
                }
                else
                {
                    writeFailure();
                }
            }
            catch (Exception e)
            {
                Debug.Log("HttpProcessor Exception: " + e);
                writeFailure();
            }
            try
            {
                // A failed flush, such as when the client has gone, is swallowed so the socket is
                // still closed.
                outputStream.Flush();
            }
            catch (IOException)
            {
            }
            inputStream = null;
            outputStream = null;
            socket.Close();
        }

        public void parseRequest()
        {
            string request = streamReadLine(inputStream);
            string[] tokens = request.Split(' ');
            // Needs exactly method, path and version, e.g. "GET /index HTTP/1.1"; the version is
            // read but not kept.
            if (tokens.Length != 3)
            {
                throw new Exception("invalid http request line");
            }
            http_method = tokens[0].ToUpper();
            http_url = tokens[1];
        }

        public void readHeaders()
        {
            string line;
            while ((line = streamReadLine(inputStream)) != null)
            {
                // The blank line ends the headers. End of stream also reads as an empty string, so
                // a truncated request ends here too.
                if (line.Equals(""))
                {
                    return;
                }

                int separator = line.IndexOf(':');
                if (separator == -1)
                {
                    throw new Exception("invalid http header line: " + line);
                }
                string name = line.Substring(0, separator);
                int pos = separator + 1;
                while ((pos < line.Length) && (line[pos] == ' '))
                {
                    pos++; // 跳过空格
                }

                string value = line.Substring(pos, line.Length - pos);
                // A repeated header name keeps only its last value. Keys keep the sender's case,
                // and this Hashtable compares them case-sensitively.
                httpHeaders[name] = value;
            }
        }

        public void handleGETRequest()
        {
            srv.handleGETRequest(this);
        }

        /// <summary>
        /// 按 Content-Length 读出内容，再交给 HttpServer
        /// </summary>
        public void handlePOSTRequest()
        {
            MemoryStream ms = new MemoryStream();
            if (this.httpHeaders.ContainsKey("Content-Length"))
            {
                // A non-numeric value throws and becomes a 404 in process; a zero or negative
                // length leaves the body empty.
                int content_len = Convert.ToInt32(this.httpHeaders["Content-Length"]);
                if (content_len > MaxPostSize)
                {
                    throw new Exception(string.Format("POST Content-Length({0}) too big for this simple server", content_len));
                }
                byte[] buf = new byte[4096];
                int to_read = content_len;
                while (to_read > 0)
                {
                    // Reads at most 4096 bytes or whatever remains, whichever is smaller, until
                    // content_len bytes are collected.
                    int numread = this.inputStream.Read(buf, 0, Math.Min(buf.Length, to_read));
                    if (numread == 0)
                    {
                        throw new Exception("client disconnected during post");
                    }
                    to_read -= numread;
                    ms.Write(buf, 0, numread);
                }
                ms.Seek(0, SeekOrigin.Begin);
            }
            // Without a Content-Length header, the server gets a reader over an empty stream.
            srv.handlePOSTRequest(this, new StreamReader(ms));
        }

        public void writeSuccess(string content_type = "text/html")
        {
            outputStream.WriteLine("HTTP/1.0 200 OK");
            outputStream.WriteLine("Content-Type: " + content_type);
            outputStream.WriteLine("Connection: close");
            // HTTP/1.0 with Connection: close, so the body the caller writes next ends when the
            // socket closes.
            outputStream.WriteLine("");
        }

        public void writeFailure()
        {
            if (outputStream == null)
            {
                return;
            }
            outputStream.WriteLine("HTTP/1.0 404 File not found");
            outputStream.WriteLine("Connection: close");
            outputStream.WriteLine("");
        }
    }
}
