using Assets.Comm.Scripts;
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Robotlegs.Bender.Extensions.Mediation.API;
using Robotlegs.Bender.Extensions.Mediation.Impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The program's two injection contexts as they are built: the window designer's strange context (SunHouseBootstrap)
    /// and the house designer's Robotlegs context (App.Init). Views get their mediators when they come alive, and
    /// signals/events reach the commands bound to them.
    /// </summary>
    [Collection("EngineLoop")]
    public class DependencyInjectionTests
    {
        [Fact]
        public void SunRoomContextMediatesAToolButtonAndRunsTheReturnCommand()
        {
            EngineLoop.Reset();
            var root = new GameObject("SunRoomDesign");
            var bootstrap = root.AddComponent<SunHouseBootstrap>();
            var context = Assert.IsType<CCSHContext>(bootstrap.context);

            // a tool button under the context view comes alive and gets its mediator
            var tool = new GameObject("UndoTool");
            tool.transform.SetParent(root.transform);
            var button = tool.AddComponent<Button>();
            var view = tool.AddComponent<CCSHOpeEleView>();
            view.type = SHCommandType.Undo;
            EngineLoop.Tick();
            Assert.NotNull(tool.GetComponent<CCSHOpeEleMediator>());

            // a click goes view -> mediator -> the context's shared signals (undo resets the draw tool first)
            AnyBaseParameter sent = null;
            bool reset = false;
            context.injectionBinder.GetInstance<MS_AnyCommandCtr>().AddListener(p => sent = p);
            context.injectionBinder.GetInstance<MS_AnyResetDrawTool>().AddListener(() => reset = sent == null);
            button.onClick.Invoke();
            Assert.True(reset);
            Assert.Equal(SHCommandType.Undo, sent.cmdType);

            // the return signal runs CCSHReturnToHouseCommand, which reports success to the house designer
            bool called = false;
            SunHouseHelper.DesignCCResult = string.Empty;
            SunHouseHelper.OnCCSave = () => called = true;
            context.injectionBinder.GetInstance<MS_AnyReturnToHouse>().Dispatch();
            Assert.Equal("success", SunHouseHelper.DesignCCResult);
            Assert.True(called);
            SunHouseHelper.OnCCSave = null;

            // the view goes (its OnDestroy unregisters it), and its mediator is destroyed at the end of the frame
            Object.DestroyImmediate(view);
            EngineLoop.Tick();
            Assert.True(tool.GetComponent<CCSHOpeEleMediator>() == null);
        }

        [Fact]
        public void SunRoomBackdropGetsItsMediatorAndItsClickReachesThePanels()
        {
            EngineLoop.Reset();
            var root = new GameObject("SunRoomDesign");
            var context = Assert.IsType<CCSHContext>(root.AddComponent<SunHouseBootstrap>().context);

            // the backdrop behind the edit panels with its full-screen button (what the scene holds)
            var backdrop = new GameObject("BackgroundPanel");
            backdrop.transform.SetParent(root.transform);
            var button = backdrop.AddComponent<Button>();
            var view = backdrop.AddComponent<CCSHUIBackgroundView>();
            var binder = (strange.extensions.mediation.impl.MediationBinder)context.mediationBinder;
            Assert.IsType<CCSHUIBackgroundMediator>(Assert.Single(binder.GetMediators(view)));
            Assert.False(backdrop.activeSelf);   // hidden by its mediator until a panel opens

            // a click on it reaches the panels' mediators through MS_AnyBackgroundClicked
            bool clicked = false;
            context.injectionBinder.GetInstance<MS_AnyBackgroundClicked>().AddListener(() => clicked = true);
            backdrop.SetActive(true);
            button.onClick.Invoke();
            Assert.True(clicked);
        }

        [Fact]
        public void AppContextRunsTheOpCommandAndMediatesTheViewItCreates()
        {
            EngineLoop.Reset();
            // the folders InitPath sets before App.Init in the boot scene (App.Data reads its records there)
            string tmp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "di-" + System.IO.Path.GetRandomFileName()) + "/";
            VirtualCCHelper.HouseTmpPath = VirtualCCHelper.HouseCachePath = tmp;
            var enter = new GameObject("AppEnter");
            App.Init(enter.transform);

            // CreateSunHouseOp runs CreateSunHouseOpCommand, which adds SunHouseOPView on a new object
            App.Dispatch(new CreateSunHouseOpEvent(CreateSunHouseOpEvent.Type.CreateSunHouseOp));
            var view = GameObject.Find("SunHouseOp").GetComponent<SunHouseOPView>();
            EngineLoop.Tick();   // Start: the view registers, SunHouseOpMediator is made and initialized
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
