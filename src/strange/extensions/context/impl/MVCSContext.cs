// Stand-in for part of StrangeIoC (MVCSContext), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
	/// <summary>
	/// The MVCS context: an injection binder (which also gives the context, named CONTEXT, and the context view's
	/// GameObject, named CONTEXT_VIEW), a command binder and a mediation binder. Views registering here get their mediators.
	/// </summary>
	public class MVCSContext : Context
	{
		// made before the base constructor runs the start-up steps
		private readonly IInjectionBinder _injectionBinder = new InjectionBinder();

		public MVCSContext(MonoBehaviour view) : base(view)
		{
		}

		public IInjectionBinder injectionBinder
		{
			get { return _injectionBinder; }
		}

		public ICommandBinder commandBinder { get; set; }

		public IMediationBinder mediationBinder { get; set; }

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
			injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
			var view = contextView as MonoBehaviour;
			if (view != null)
				injectionBinder.Bind<GameObject>().ToValue(view.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
		}

		protected override void instantiateCoreComponents()
		{
			base.instantiateCoreComponents();
			commandBinder = injectionBinder.GetInstance<ICommandBinder>();
			mediationBinder = injectionBinder.GetInstance<IMediationBinder>();
		}

		public override void AddView(object view)
		{
			mediationBinder.Trigger(MediationEvent.AWAKE, (IView)view);
		}

		public override void RemoveView(object view)
		{
			mediationBinder.Trigger(MediationEvent.DESTROYED, (IView)view);
		}
	}
}
