using Assets.Scripts.App.Config;
using Assets.UserSolution.Controller.Controller;
using Assets.UserSolution.Model.Model;
using Assets.UserSolution.Model.ValueObject;
using SunHouse.View;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using CallaRen.Unity;
using DG.Tweening;

namespace Assets.Scripts.App.Module.Shortcuts
{
    /// <summary>
    /// Adds no bindings of its own; only the base configuration runs.
    /// </summary>
    class ShortcutsConfig: BaseConfig
    {

        public override void Configure()
        {

            base.Configure();
        }
    }
    }
