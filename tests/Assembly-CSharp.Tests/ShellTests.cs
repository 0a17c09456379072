using System.IO;
using System.Net.Sockets;
using System.Text;
using Assets.Scripts.Rpc;
using UndoMethods;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The application shell: undo and redo of design changes, and the local RPC listener.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// A design object that records its changes the way CustomTextureBean does: the setter pushes
        /// the old value with itself as the undo operation.
        /// </summary>
        private class Placed
        {
            public Vector3 Position = Vector3.zero;

            public void UpdatePosition(Vector3 p)
            {
                UndoRedoManager.Instance().Push(new UndoRedoOperation<Vector3>(v => { UpdatePosition(v); }), Position, "更新坐标");
                Position = p;
            }
        }

        [Fact]
        public void UndoAndRedoStepThroughChangesAndTransactions()
        {
            var manager = UndoRedoManager.Instance();
            manager.Clear();
            var item = new Placed();

            item.UpdatePosition(new Vector3(1, 0, 0));
            using (new UndoTransaction("移动两次"))
            {
                item.UpdatePosition(new Vector3(2, 0, 0));
                item.UpdatePosition(new Vector3(3, 0, 0));
            }
            Assert.True(manager.HasUndoOperations);
            Assert.False(manager.HasRedoOperations);

            // The transaction is one step: both moves inside it go back together.
            manager.Undo();
            Assert.Equal(new Vector3(1, 0, 0), item.Position);
            Assert.True(manager.HasRedoOperations);

            manager.Undo();
            Assert.Equal(Vector3.zero, item.Position);
            Assert.False(manager.HasUndoOperations);
            manager.Undo();
            Assert.Equal(Vector3.zero, item.Position);

            manager.Redo();
            Assert.Equal(new Vector3(1, 0, 0), item.Position);
            manager.Redo();
            Assert.Equal(new Vector3(3, 0, 0), item.Position);
            Assert.False(manager.HasRedoOperations);

            // A new change after an undo drops what could be redone.
            manager.Undo();
            item.UpdatePosition(new Vector3(5, 0, 0));
            Assert.False(manager.HasRedoOperations);
            manager.Undo();
            Assert.Equal(new Vector3(1, 0, 0), item.Position);
            manager.Clear();
            Assert.False(manager.HasUndoOperations);
        }

        [Fact]
        public void RpcListenerTakesARequestAndRaisesTheFrameEventOnTheMainThread()
        {
            EngineLoop.Reset();
            string received = null;
            var go = new GameObject("RpcHttpServer");
            var server = go.AddComponent<RpcHttpServer>();
            server.AddFrameEvent += data => { received = data; };
            try
            {
                string answer;
                using (var client = new TcpClient("127.0.0.1", 15730))
                {
                    NetworkStream stream = client.GetStream();
                    byte[] request = Encoding.ASCII.GetBytes("GET /?k=%E7%AA%97%20A1 HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                    stream.Write(request, 0, request.Length);
                    answer = new StreamReader(stream).ReadToEnd();
                }
                Assert.StartsWith("HTTP/1.0 200 OK", answer);

                // The event waits in the queue until the server's timer runs on the frame loop.
                Assert.Null(received);
                for (int i = 0; i < 120 && received == null; i++)
                {
                    EngineLoop.Tick();
                }
                Assert.Equal("窗 A1", received);
            }
            finally
            {
                EngineLoop.Shutdown();
                EngineLoop.Reset();
            }
        }
    }
}
