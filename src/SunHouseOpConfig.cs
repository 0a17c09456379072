/// <summary>
/// Maps SunHouseOPView to SunHouseOpMediator and routes the CreateSunHouseOp event to
/// CreateSunHouseOpCommand, after base configuration.
/// </summary>
public class SunHouseOpConfig : BaseConfig
{
	public SunHouseOpConfig()
	{
	}

	public override void Configure()
	{
		base.Configure();
		mediatorMap.Map<SunHouseOPView>().ToMediator<SunHouseOpMediator>();
		eventCommandMap.Map<CreateSunHouseOpEvent>(CreateSunHouseOpEvent.Type.CreateSunHouseOp).ToCommand<CreateSunHouseOpCommand>();

	}
}
