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
