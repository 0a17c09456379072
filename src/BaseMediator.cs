/*
 * Robotlegs mediator base that adds an injected IContext for subclasses to use.
 */
using UnityEngine;
using Robotlegs.Bender.Bundles.MVCS;
using Robotlegs.Bender.Framework.API;

public class BaseMediator : Mediator
{
    [Inject]
    public IContext context;

}
