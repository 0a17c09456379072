/*
 * Registers the home module's event mapping, so that dispatching a TURNHOME TurnHomeEvent runs
 * TurnHomeCommand after the base configuration.
 */
using System;
using System.Reflection;

using Assets.Scripts.App.Module.Design;
using UnityEngine;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home.Event;

namespace Assets.Scripts.App.Module.Home
{
  class HomeConfig : BaseConfig
  {
    public override void Configure()
    {
      base.Configure();

      eventCommandMap.Map<TurnHomeEvent>(TurnHomeEvent.Type.TURNHOME)
      .ToCommand<Command.TurnHomeCommand>();

    }




  }
}
