/*
 * Plain data record for one entry of a ProductSerious list, with every value, the widths included,
 * stored as a string.
 */
namespace Assets.Scripts.Views
{
	public class ProductSeriousItem
	{
		public string Guid
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public string FrameWidthM
		{
			get;
			set;
		}

		public string MullionWidthM
		{
			get;
			set;
		}

		public string LeafWidthM
		{
			get;
			set;
		}

		public string IamgePath
		{
			get;
			set;
		}

		public ProductSeriousItem()
		{
		}
	}
}
