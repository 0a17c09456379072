/*
 * Sets up the app's wiring after the base configuration. Each view type is mapped to the mediator
 * created for it, and each event type is mapped to the command that runs when it is dispatched.
 * Views are usually created by commands from this list and then updated through their mediators,
 * which is how creation and later edits take separate paths.
 */
using Assets.Scripts.App.Core;
using static Assets.Scripts.App.Core.AppConstant;
using SunHouse.Commnad;
using SunHouse.Event;
using SunHouse.Mediator;
using SunHouse.View;

public class SunHouseConfig : BaseConfig
{
    public SunHouseConfig()
    {
    }

    public override void Configure()
    {
        // base.Configure runs first, so whatever it registers exists before these mappings are
        // added.
        base.Configure();

        // Each view type is paired with exactly one mediator here; views not listed, such as
        // CustomWallView and CustomWallVertexView, get no mediator from this config.
        mediatorMap.Map<SunHouseView>().ToMediator<SunHouseMediator>();
        mediatorMap.Map<SunHousePlaneView>().ToMediator<PlaneMediator>();
        mediatorMap.Map<SunHouseLiangView>().ToMediator<SunHouseLiangMediator>();
        mediatorMap.Map<SunHouseVertexView>().ToMediator<SunHouseVertexMediator>();
        mediatorMap.Map<FlumeView>().ToMediator<FlumeMediator>();
        mediatorMap.Map<WallView>().ToMediator<WallMediator>();
        mediatorMap.Map<DecorationView>().ToMediator<DecorationMediator>();
        mediatorMap.Map<LengthDimensionView>().ToMediator<LengthDimensionMediator>();
        mediatorMap.Map<CustomFlowPathView>().ToMediator<CustomFlowPathMediator>();
        mediatorMap.Map<TextDimensionView>().ToMediator<TextDimensionMediator>();
        mediatorMap.Map<CustomTextureView>().ToMediator<CustomTextureMediator>();
        mediatorMap.Map<EnvironmentView>().ToMediator<EnvironmentMediator>();
        mediatorMap.Map<VTextView>().ToMediator<VTextMediator>();
        mediatorMap.Map<StairsView>().ToMediator<StairsMediator>();
        mediatorMap.Map<DownpipeView>().ToMediator<DownpipeMediator>();
        // Commands are keyed by event type, and several event types below share one command.
        eventCommandMap.Map(CreateSunHouseEvent.Type.CreateSunHouse).ToCommand<CreateSunHouseCommand>();
        eventCommandMap.Map(CreateLiangEvent.Type.CreateLiang).ToCommand<CreateLiangCommand>();
        eventCommandMap.Map(CreateVertexEvent.Type.CreateVertex).ToCommand<CreateVertexCommand>();
        eventCommandMap.Map(CreatePlaneEvent.Type.CreatePlane).ToCommand<CreatePlaneCommand>();
        eventCommandMap.Map(DaduanEvent.Type.Daduan).ToCommand<DaduanCommand>();
        eventCommandMap.Map(RongheEvent.Type.Ronghe).ToCommand<RongheCommand>();
        // DelLiang and DelVertex are two types of the same DeleteEvent, each with its own command.
        eventCommandMap.Map(DeleteEvent.Type.DelLiang).ToCommand<DeleteLiangCommand>();
        eventCommandMap.Map(DeleteEvent.Type.DelVertex).ToCommand<DeleteSunhouseVertexCommand>();
        eventCommandMap.Map(MovePlaneEvent.Type.MovePlane).ToCommand<MovePlaneCommand>();
        eventCommandMap.Map(MoveLiangEvent.Type.MoveLiang).ToCommand<MoveLiangCommand>();
        eventCommandMap.Map(SplitePlaneEvnt.Type.SplitePlane).ToCommand<SplitePlaneCommand>();
        eventCommandMap.Map(SunHouseEvent.Type.Init).ToCommand<InitSunHouseCommand>();
        eventCommandMap.Map(SunHouseEvent.Type.Store).ToCommand<StoreSunHouseCommand>();
        // Flume and downpipe creation each have their own command, alongside the FlumeView and
        // DownpipeView mediators above.
        eventCommandMap.Map(FlumeEvent.Type.Create).ToCommand<CreateFlumeCommand>();
        eventCommandMap.Map(DownpipeEvent.Type.Create).ToCommand<CreateDownpipeCommand>();
        eventCommandMap.Map(WallEvent.Type.Create).ToCommand<CreateWallCommand>();
        eventCommandMap.Map(DecorationEvent.Type.Create).ToCommand<CreateDecorationCommand>();
        // EnvironmentEvent.Create runs ChangeEnvCommand, so creating an environment goes through
        // the change command.
        eventCommandMap.Map(EnvironmentEvent.Type.Create).ToCommand<ChangeEnvCommand>();
        // UpdateSky and CreateSky both run ChangeSkyCommand, so creating and updating the sky
        // share one code path.
        eventCommandMap.Map(SkyEvent.Type.UpdateSky).ToCommand<ChangeSkyCommand>();
        eventCommandMap.Map(SkyEvent.Type.CreateSky).ToCommand<ChangeSkyCommand>();

        eventCommandMap.Map(LengthDimensionEvent.Type.Create).ToCommand<CreateDimensionCommand>();
        eventCommandMap.Map(ExtensionPlaneEvent.Type.ExtensionPlane).ToCommand<ExtensionPlaneCommand>();
        eventCommandMap.Map(ExtensionLiangEvent.Type.ExtensionLiang).ToCommand<ExtensionLiangCommand>();
        // ExtentEnd has its own command, separate from the ExtensionLiang command of the same
        // event class.
        eventCommandMap.Map(ExtensionLiangEvent.Type.ExtentEnd).ToCommand<ExtensionLiangEndCommand>();
        eventCommandMap.Map(ExtensionVertexEvent.Type.ExtensionVertex).ToCommand<ExtensionVertexCommand>();
        // Custom flow paths are created by this command, while their views get
        // CustomFlowPathMediator above.
        eventCommandMap.Map(CreateCustomFlowPathEvent.Type.CreateCustomFlowPath).ToCommand<CreateCustomFlowPathCommand>();
        // All seven material-change effect types run ChangeXingcaiMatCommand, so any difference
        // between them has to come from the event the command receives. These are the only
        // mappings that name the event class explicitly with Map<EffectEvent>.
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeBoliMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeDlsMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeLqwMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeQqMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeXingcaiMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeZqMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map<EffectEvent>(EffectEvent.Type.ChangeFloorMat).ToCommand<ChangeXingcaiMatCommand>();
        eventCommandMap.Map(TextDimensionEvent.Type.Create).ToCommand<CreateTextDimensionCommand>();
        // Custom textures and VText each have a create command here to match their mediators
        // above.
        eventCommandMap.Map(CustomTextureEvent.Type.Create).ToCommand<CreateCustomTextureCommand>();
        eventCommandMap.Map(VTextEvent.Type.Create).ToCommand<CreateVTextCommand>();
        eventCommandMap.Map(FullSceenEvent.Type.FullSceen).ToCommand<FullSceenCommand>();
        // Stairs creation is mapped here, but the downpipe and flume events map only Create, so
        // their other event types reach no command from this config.
        eventCommandMap.Map(StairsEvent.Type.Create).ToCommand<CreateStairsCommand>();


    }
}
