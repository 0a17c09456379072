using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Robotlegs.Bender.Extensions.Mediation.API;
using Robotlegs.Bender.Extensions.Mediation.Impl;
using SunHouse.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The program's two injection contexts as they are built in the scenes the Player builds: the window designer's
    /// strange context (SunHouseBootstrap) and the house designer's Robotlegs context (App.Init). Views get their
    /// mediators when they come alive, and signals/events reach the commands bound to them.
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

        /// <summary>
        /// The window designer's scene loaded beside the DesignScene, as a wall's 编辑 loads it (SunHousePlaneBean.OpenCC
        /// through LoadingPage). The scene's tools, backdrop and top bar get their mediators from its context.
        /// </summary>
        [Fact]
        public void SunRoomContextMediatesItsViewsAndRunsTheReturnCommand()
        {
            StartDesigning();
            LoadingPage.instance.LoadSceneAsync(AppConstant.Scene.SunRoomDesignScene, UnityEngine.SceneManagement.LoadSceneMode.Additive, null);
            TestHost.RunUntil(() => GameObject.Find("Undo") != null);
            EngineLoop.Tick();
            var bootstrap = GameObject.Find("SunRoomDesign").GetComponent<SunHouseBootstrap>();
            var context = Assert.IsType<CCSHContext>(bootstrap.context);

            // a click on the Undo tool goes view -> mediator -> the context's shared signals (undo resets the draw tool first)
            GameObject tool = GameObject.Find("Undo");
            Assert.NotNull(tool.GetComponent<CCSHOpeEleMediator>());
            AnyBaseParameter sent = null;
            bool reset = false;
            context.injectionBinder.GetInstance<MS_AnyCommandCtr>().AddListener(p => sent = p);
            context.injectionBinder.GetInstance<MS_AnyResetDrawTool>().AddListener(() => reset = sent == null);
            tool.GetComponent<Button>().onClick.Invoke();
            Assert.True(reset);
            Assert.Equal(SHCommandType.Undo, sent.cmdType);

            // the backdrop behind the edit panels is hidden by its mediator until a panel opens; a click on it reaches
            // the panels' mediators through MS_AnyBackgroundClicked
            GameObject backdrop = bootstrap.BackgroundPanel;
            var binder = (strange.extensions.mediation.impl.MediationBinder)context.mediationBinder;
            Assert.IsType<CCSHUIBackgroundMediator>(Assert.Single(binder.GetMediators(backdrop.GetComponent<CCSHUIBackgroundView>())));
            Assert.False(backdrop.activeSelf);
            bool clicked = false;
            context.injectionBinder.GetInstance<MS_AnyBackgroundClicked>().AddListener(() => clicked = true);
            backdrop.SetActive(true);
            backdrop.GetComponent<Button>().onClick.Invoke();
            Assert.True(clicked);

            // Back on the top bar runs CCSHReturnToHouseCommand, which reports success to the house designer
            bool called = false;
            SunHouseHelper.DesignCCResult = string.Empty;
            SunHouseHelper.OnCCSave = () => called = true;
            GameObject.Find("Back").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("success", SunHouseHelper.DesignCCResult);
            Assert.True(called);
            SunHouseHelper.OnCCSave = null;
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
