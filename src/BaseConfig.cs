/*
 * Robotlegs config base that exposes the injected maps, injector, context and view transform.
 * Subclasses override Configure to add their mappings.
 */
using UnityEngine;
using Robotlegs.Bender.Framework.API;
using Robotlegs.Bender.Extensions.EventCommand.API;
using Robotlegs.Bender.Extensions.Mediation.API;

public class BaseConfig : IConfig
{
	[Inject]
	public IEventCommandMap eventCommandMap;

	[Inject]
	public IMediatorMap mediatorMap;

	[Inject]
	public IInjector injector;

	[Inject]
	public IContext context;

	[Inject]
	public Transform contextViewTransform;

	public virtual void Configure()
	{

	}
}
