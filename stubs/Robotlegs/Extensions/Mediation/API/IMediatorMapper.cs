// Stand-in for Robotlegs' mediator mapper (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.Mediation.API
{
	public interface IMediatorMapper
	{
		void ToMediator<T>();
		void ToMediator(Type mediatorType);
	}
}
