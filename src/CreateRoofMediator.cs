
/// <summary>
/// Passes each of the four CreateRoofEvent types, registered through AddViewListener, on unchanged
/// through Dispatch, then runs base initialization. DesignConfig maps those types to
/// CreateRoofCommand.
/// </summary>
public class CreateRoofMediator: BaseMediator
{
    public override void Initialize()
    {//屋顶参数
        AddViewListener<CreateRoofEvent>(CreateRoofEvent.Type.CreateHuRoof,evt=>
        {
        	Dispatch(evt);
        });
        
        AddViewListener<CreateRoofEvent>(CreateRoofEvent.Type.CreateZhuiRoof,evt=>
        {
        	Dispatch(evt);
        });
        
        AddViewListener<CreateRoofEvent>(CreateRoofEvent.Type.CreatePoRoof,evt=>
        {
        	Dispatch(evt);
        });
        
        AddViewListener<CreateRoofEvent>(CreateRoofEvent.Type.CreateRenZhiRoof,evt=>
        {
        	Dispatch(evt);
        });

		base.Initialize ();
    }
}
