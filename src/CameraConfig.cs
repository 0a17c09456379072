
/// <summary>
/// Maps four camera event types, 3D setup, lock, canvas setup and rotation, all to CameraCommand
/// after the base configuration.
/// </summary>
public class CameraConfig : BaseConfig
{
	public override void Configure()
	{
		base.Configure();
		eventCommandMap.Map(CameraEvent.Type.InitCameraFor3D).ToCommand<CameraCommand>();
		eventCommandMap.Map(CameraEvent.Type.LockCamera).ToCommand<CameraCommand>();
		eventCommandMap.Map(CameraEvent.Type.InitCamera4Canvas).ToCommand<CameraCommand>();
		eventCommandMap.Map(CameraEvent.Type.Rotation).ToCommand<CameraCommand>();
	}
}
