// Stand-in for the injectors' [Inject] attribute (Robotlegs' and strange's): src/ writes [Inject] with no import, so it sits in the global namespace.
using System;

/// <summary>Marks a field or property the injector fills (by its type) when it builds or injects into an object.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor, AllowMultiple = false, Inherited = true)]
public class InjectAttribute : Attribute
{
	public InjectAttribute()
	{
	}
}
