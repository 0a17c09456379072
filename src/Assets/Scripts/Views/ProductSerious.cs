/*
 * Holds a list of ProductSeriousItem entries, and the list starts out null.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Views
{
	public class ProductSerious
	{
		public List<ProductSeriousItem> ProductSeriousList
		{
			get;
			set;
		}

		public ProductSerious()
		{
		}
	}
}
