namespace SunHouse.View
{
	/// <summary>
	/// 顶点高亮的原因
	/// </summary>
	public enum HighightType
	{
		/// <summary>
		/// 被选中
		/// </summary>
		Select,
		/// <summary>
		/// 吸附到水槽（天沟）路径上
		/// </summary>
		AttchToFlume
	}
}
