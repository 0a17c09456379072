// Stand-in for Robotlegs' UnitySingleContextBundle (the plug-in can't be had here).
using Robotlegs.Bender.Extensions.EventCommand.API;
using Robotlegs.Bender.Extensions.EventCommand.Impl;
using Robotlegs.Bender.Extensions.EventManagement.API;
using Robotlegs.Bender.Extensions.EventManagement.Impl;
using Robotlegs.Bender.Extensions.Mediation.API;
using Robotlegs.Bender.Extensions.Mediation.Impl;
using Robotlegs.Bender.Framework.API;
using Robotlegs.Bender.Framework.Impl;
using Robotlegs.Bender.Platforms.Unity.Extensions.ContextViews.Impl;
using Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl;
using UnityEngine;

namespace Robotlegs.Bender.Platforms.Unity.Bundles
{
	/// <summary>
	/// The MVCS pieces for one context that takes every view in the program: the shared event dispatcher, the event
	/// command map, the mediator map, and the context view (its Transform mapped for injection).
	/// </summary>
	public class UnitySingleContextBundle : IBundle
	{
		public void Extend(IContext context)
		{
			var ctx = (Context)context;
			IInjector injector = context.injector;
			var dispatcher = new EventDispatcher();
			injector.Map<IEventDispatcher>().ToValue(dispatcher);
			injector.Map<IEventCommandMap>().ToValue(new EventCommandMap(injector, dispatcher));
			var mediatorMap = new MediatorMap(injector);
			injector.Map<IMediatorMap>().ToValue(mediatorMap);
			ctx.MediatorMap = mediatorMap;
			ctx.AddConfigHandler(typeof(TransformContextView), config =>
			{
				Transform view = ((TransformContextView)config).view;
				ctx.ContextViewTransform = view;
				injector.Map<Transform>().ToValue(view);
			});
			ViewRegistry.SingleContext = ctx;
		}
	}
}
