/*
 * Relays environment events to the single environment view. An update event replaces the view's
 * bean before redrawing, show-direct displays both the Z and X direction markers, and unselect-all
 * clears them; no handler here compares beans.
 */
using UnityEngine;
using SunHouse.Event;
using SunHouse.Bean;
using strange.extensions.mediation.impl;

public class EnvironmentMediator : BaseMediator {
	
	private EnvironmentView environmentView;
	
	[Inject]
	public EnvironmentView EnvironmentView
	{
		get
		{
			return environmentView;
		}
		set
		{
			this.environmentView = value;
		}
	}

	public override void Initialize ()
	{
		base.Initialize ();
		AddContextListener<EnvironmentEvent>(EnvironmentEvent.Type.UpdateEnv , OnUpdate);
		AddContextListener<EnvironmentEvent>(EnvironmentEvent.Type.ShowDirect , ShowDirect);

		AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll , UnSelectAll );
	}

	void UnSelectAll (SelectEvent obj)
	{
		// Clearing on unselect-all undoes what ShowDirect displayed.
		environmentView.ClearDirect();
	}

	void ShowDirect (EnvironmentEvent obj)
	{
		environmentView.ShowDirectZ ();
		environmentView.ShowDirectX ();
	}

	void OnUpdate (EnvironmentEvent evt)
	{
		environmentView.EnvironmentBean = evt.EnvironmentBean;
		environmentView.UpdateEnv ();
	}
}
