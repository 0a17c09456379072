/*
 * MonoBehaviour base that exposes one object of type T as instance. It also logs an error when
 * more than one such object exists outside the editor.
 */
using UnityEngine;

class MultiObjectsOfSingletonBehaviourCreated<T>:System.Exception where T:SingletonBehaviour<T>
{
    public MultiObjectsOfSingletonBehaviourCreated():base("Multi objects of Singleton Behaviour "+typeof(T).ToString()+" has been Created."){}

	#region Public Methods
	public static void Check()
	{
		// In the editor the check is skipped. In a build it only logs and does not throw.
		if (Application.isEditor)
			return;

		Object[] instances = GameObject.FindObjectsOfType(typeof(T));

		if (instances.Length > 1)
        {
            Debug.LogError("Multi objects of singleton behaviour type " + typeof(T).ToString() +" has been created.Count:" +instances.Length);
		}
	}
	#endregion
}

public abstract class SingletonBehaviour<T>:MonoBehaviour
    where T : SingletonBehaviour<T>
{
	private static T _instance;

	public static T instance
	{
		get { return _instance; }
	}

	protected SingletonBehaviour()
	{}

	protected virtual void Awake()
	{
		MultiObjectsOfSingletonBehaviourCreated<T>.Check();

		// Each Awake overwrites _instance, so with duplicates the object that woke last wins.
		// Subclasses that override Awake must call base.Awake.
		_instance = (T)this;
	}
}
