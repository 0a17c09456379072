/*
 * Tests the shell against a local server. The first test checks undo and redo, driven by toolbar
 * buttons, of moves recorded by a texture item. The second checks that an RPC request answers at
 * once but raises its event only when the engine loop ticks. Each test resets the loop in finally,
 * and the first also clears the proxy, so later tests start from a clean state.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Design;
using Assets.Scripts.Rpc;
using SunHouse.Server;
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
        /// Undo and redo from the DesignScene toolbar's buttons, of changes a design object (a picture on the house)
        /// records as it is moved.
        /// </summary>
        [Fact]
        public void UndoAndRedoStepThroughChangesAndTransactions()
        {
            // Port 0 lets the server pick a free port, and server.Port then gives the port the
            // proxy URL uses.
            using (ServerApp server = ServerApp.Start(0))
            {
                TestHost.UseProxy("http://127.0.0.1:" + server.Port);
                try
                {
                    TestHost.StartAsDealer(server, "shell-undo-");
                    TestHost.NewDesign();
                    var tool = UIManager<ToolView>.GetView()._view;
                    var manager = UndoRedoManager.Instance();
                    var item = new CustomTextureBean();

                    // This first move from zero is its own undo step, so two steps are recorded:
                    // this move and the transaction.
                    item.SetPosition(new Vector3(1, 0, 0));
                    // Both moves inside the using block become a single step when the transaction
                    // is disposed.
                    using (new UndoTransaction("移动两次"))
                    {
                        item.SetPosition(new Vector3(2, 0, 0));
                        item.SetPosition(new Vector3(3, 0, 0));
                    }
                    Assert.True(manager.HasUndoOperations);
                    Assert.False(manager.HasRedoOperations);

                    // The transaction is one step: both moves inside it go back together.
                    tool._btnUndo.onClick.Call();
                    Assert.Equal(new Vector3(1, 0, 0), item.Position);
                    Assert.True(manager.HasRedoOperations);

                    tool._btnUndo.onClick.Call();
                    Assert.Equal(Vector3.zero, item.Position);
                    Assert.False(manager.HasUndoOperations);
                    // A third undo with nothing left to undo leaves the position at zero instead
                    // of failing.
                    tool._btnUndo.onClick.Call();
                    Assert.Equal(Vector3.zero, item.Position);

                    tool._btnRedo.onClick.Call();
                    Assert.Equal(new Vector3(1, 0, 0), item.Position);
                    tool._btnRedo.onClick.Call();
                    Assert.Equal(new Vector3(3, 0, 0), item.Position);
                    Assert.False(manager.HasRedoOperations);

                    // A new change after an undo drops what could be redone.
                    tool._btnUndo.onClick.Call();
                    item.SetPosition(new Vector3(5, 0, 0));
                    Assert.False(manager.HasRedoOperations);
                    tool._btnUndo.onClick.Call();
                    Assert.Equal(new Vector3(1, 0, 0), item.Position);
                }
                finally
                {
                    EngineLoop.Reset();
                    TestHost.UseProxy(null);
                }
            }
        }

        [Fact]
        public void RpcListenerTakesARequestAndRaisesTheFrameEventOnTheMainThread()
        {
            // Resetting first keeps timers or work queued by earlier tests from running during
            // this test's ticks.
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
                    // ReadToEnd returns only once the server closes the connection after its
                    // response.
                    answer = new StreamReader(stream).ReadToEnd();
                }
                Assert.StartsWith("HTTP/1.0 200 OK", answer);

                // The event waits in the queue until the server's timer runs on the frame loop.
                Assert.Null(received);
                // The loop runs at most 120 ticks and stops as soon as the event arrives.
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
