using Assets.Scripts.App.Core;
using Assets.Scripts.Utils;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// The FairyGUI views, built by the project's code from the UI packages under Resources/UI.
    /// </summary>
    public class FairyGuiViewTests
    {
        /// <summary>
        /// The unit-count dialog (HuCountView) built from the Design package: it shows its default
        /// count, a click on Create hands the typed count to its caller, and the view closes.
        /// </summary>
        [Fact]
        public void CreateButtonHandsTheCountOnAndClosesTheView()
        {
            EngineLoop.Reset();
            // The boot scene's Stage object, which the views are added to as components.
            Assert.NotNull(Stage.inst.gameObject);

            HuCountView view = UIManager<HuCountView>.ShowView();
            int created = 0;
            view.SetOnCreate(count => created = count);
            var ui = (Design.UIHuCountView)view.GetInnerView();
            Assert.Equal("3", ui._txtCount._input.text);

            ui._txtCount._input.text = "5";
            ui._btnCreate.onClick.Call();
            EngineLoop.Tick();

            Assert.Equal(5, created);
            Assert.Equal(-1, GRoot.inst.GetChildIndex(ui));
            Assert.True(UIManager<HuCountView>.GetView() == null);
        }

        /// <summary>
        /// The way the designers put a button into the 3D scene (StairsView, DecorationView): LoadUI
        /// makes a panel object showing the Design package's ArrowButton, which comes out as its
        /// generated class with its children taken from the package by index.
        /// </summary>
        [Fact]
        public void LoadUIShowsTheComponentAsItsGeneratedClass()
        {
            EngineLoop.Reset();
            UIPackage.AddPackage("UI/Design");
            Design.DesignBinder.BindAll();

            GameObject panel = FairGuiUtil.LoadUI("Design", "ArrowButton");

            UIPanel uiPanel = panel.GetComponent<UIPanel>();
            Assert.Equal(RenderMode.WorldSpace, uiPanel.container.renderMode);
            var arrow = Assert.IsType<Design.UIArrowButton>(uiPanel.ui);
            Assert.Same(arrow.GetChildAt(2), arrow._downAndSelect);
            Assert.Same(panel.transform, arrow.displayObject.gameObject.transform.parent);
        }
    }
}
