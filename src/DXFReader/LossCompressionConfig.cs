namespace DXFReader
{
	/// <summary>
	/// 有损坏压缩文件参数对象类
	/// </summary>
	public class LossCompressionConfig
	{
		/** 压缩角度度数 */
		public double Deg1 = 0.5;
		/** 多次压缩角度度数 */
		public double Deg2 = 20;
		/** 第二个度数使用配置,第二个角度度数应用长度 */
		public double Length2 = 800;
		/** 第一个度数使用配置，第一个角度度数应用长度 */
		public double Length1 = 0;
		/** 是否使用两种压缩方式 */
		public bool IsDoubleCompression = false;
	}
}
