
/// <summary>
/// Passes each of the eight CreateDrawTmpEvent types, registered one by one through
/// AddViewListener, on as the same event object through Dispatch, then calls base.Initialize last.
/// DesignConfig maps DrawTmpView to this mediator and every one of these types to
/// CreateDrawTmpCommand. A type added to the enum gets no relay until a listener is registered
/// here.
/// </summary>
public class DrawTmpMediator : BaseMediator
{
	
	public override void Initialize()
	{
		//tmp模块
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateDuobianxingByBianchang,evt =>
        {
            Dispatch(evt);
        } );
        
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateDuobianxingByRadius,evt =>
        {
            Dispatch(evt);
        } );
        
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateLxing,evt =>
        {
            Dispatch(evt);
        } );
        
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateRectangle, evt =>
		{
            Dispatch(evt);
		});
		
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateAoxing, evt =>
		{
            Dispatch(evt);
		});
		
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateTuxing, evt =>
		{
            Dispatch(evt);
		});
		
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateUnRegularByBianchang, evt =>
		{
            Dispatch(evt);
		});
		
		AddViewListener<CreateDrawTmpEvent>(CreateDrawTmpEvent.Type.CreateUnRegularByRadius, evt =>
		{
            Dispatch(evt);
		});
       
		base.Initialize();
	}
	
	
}
