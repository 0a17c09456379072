/*
 * Configuration type that adds nothing of its own: Configure only runs the BaseConfig
 * implementation.
 */
using SunHouse.View;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.App.Module.Shortcuts
{
    class ShortcutsConfig: BaseConfig
    {

        public override void Configure()
        {

            base.Configure();
        }
    }
    }
