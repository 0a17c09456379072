/*
 * Event whose only type, TURNHOME, HomeConfig maps to TurnHomeCommand.
 */
using System;

namespace Assets.Scripts.App.Module.Home.Event
{
  class TurnHomeEvent : BaseEvent
  {
    public TurnHomeEvent(Enum type)
    : base(type)
    {
      
    }

    public enum Type
    {
      TURNHOME
    }

  }
}
