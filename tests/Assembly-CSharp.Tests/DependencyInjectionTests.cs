using Assets.Scripts.App.Core;
using Robotlegs.Bender.Extensions.Mediation.API;
using Robotlegs.Bender.Extensions.Mediation.Impl;
using SunHouse.Server;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The house designer's Robotlegs context (App.Init) as it is built in the scenes the Player builds: views get
    /// their mediators when they come alive, and events reach the commands bound to them. (The window designer's
    /// strange context is tested through its scene in SunroomWindowDesignerTests.)
    /// </summary>
    [Collection("EngineLoop")]
    public class DependencyInjectionTests : System.IDisposable
    {
        private readonly ServerApp server = ServerApp.Start(0);

        /// <summary>A dealer's 新建设计: the DesignScene, with the house designer's context built by AppEnter.</summary>
        private void StartDesigning()
        {
            TestHost.UseProxy("http://127.0.0.1:" + server.Port);
            TestHost.StartAsDealer(server, "di-");
            TestHost.NewDesign();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            TestHost.UseProxy(null);
            server.Dispose();
        }

        [Fact]
        public void AppContextRunsTheOpCommandAndMediatesTheViewItCreates()
        {
            StartDesigning();
            // the DesignScene toolbar's Start dispatched CreateSunHouseOp: CreateSunHouseOpCommand added SunHouseOPView
            // on a new object, and the view got its SunHouseOpMediator when it came alive
            var view = GameObject.Find("SunHouseOp").GetComponent<SunHouseOPView>();
            var map = (MediatorMap)App.context.injector.GetInstance<IMediatorMap>();
            Assert.IsType<SunHouseOpMediator>(Assert.Single(map.GetMediators(view)));

            // a context event reaches the view through its mediator
            App.Dispatch(new ActivityOpEvent(ActivityOpEvent.Type.ActivityOp, SunHouseOp.Select));
            Assert.IsType<OpSelect>(view.GetActivitOp());

            // once the view is destroyed its mediator is gone
            Object.DestroyImmediate(view);
            Assert.Empty(map.GetMediators(view));
        }
    }
}
