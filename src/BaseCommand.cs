/*
 * Robotlegs command base with an injected event dispatcher. Execute is empty here, so subclasses
 * override it.
 */
using UnityEngine;
using Robotlegs.Bender.Extensions.CommandCenter.API;
using Robotlegs.Bender.Extensions.EventManagement.API;

public class BaseCommand : ICommand
{

    [Inject]
    public IEventDispatcher dispatcher;

    public virtual void Execute()
    {

    }

}
