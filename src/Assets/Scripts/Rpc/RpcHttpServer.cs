using Assets.Scripts.Comm;
using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Rpc
{
    public class RpcHttpServer : HttpServer
    {
        /// <summary>
        /// 解析get请求，按照格式往_events队列放入事件FrameEvent，
        /// 由Timer在主线程中从事件队列取出处理
        /// </summary>
        public override void OnGet(HttpProcessor p)
        {
            Debug.Log(p.http_url);
            // This takes the text between the first and second '=': "/?f=a%20b" becomes "a b". A
            // URL with no '=' gets the not-found answer and queues no event.
            string[] parts = p.http_url.Split("=".ToCharArray());
            if (parts.Length < 2)
            {
                p.writeFailure();
                return;
            }
            string data = parts[1];
            data = WWW.UnEscapeURL(data);
            Debug.Log(data);
            // Success is written before the event is queued, so it does not mean the frame was
            // handled.
            p.writeSuccess();

            // This uses the same lock as Timer, because OnGet runs on a connection thread.
            lock (_events)
            {
                _events.Enqueue(new FrameEvent(data));
            }

        }
        /// <summary>
        /// 校验路径
        /// </summary>
        /// <param name="path">文件路径，只做.obj，.info的校验（注：不包括文件的扩展名）</param>
        /// <param name="notExistsPath">校验不通过时，返回不存在的文件（比如：试图传入的是m，结果校验发现不存在m.obj,则返回该文件的路径名）</param>
        /// <returns>true 校验通过，false 发现指定路径的文件不存在（文件不存在）</returns>
        private bool CheckPath(string path, out string notExistsPath)
        {
            // .obj is checked before .info, so the first missing file is the one reported.
            notExistsPath = path + ExtensionFile.OBJ;

            if (!System.IO.File.Exists(notExistsPath))
                return false;

            notExistsPath = path + ExtensionFile.INFO;
            if (!System.IO.File.Exists(notExistsPath))
                return false;


            return true;
        }
        /// <summary>
        /// post处理
        /// </summary>
        /// <param name="p"></param>
        /// <param name="inputData"></param>
        public override void OnPost(HttpProcessor p, StreamReader inputData)
        {
        }
    }
}
