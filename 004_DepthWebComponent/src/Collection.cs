/*
 * Two typed wrappers over CollectionBase, for MethodItem and RefItem, each offering only a
 * read-only indexer and an Add method.
 */
namespace Depth.Web.Component
{
	public class MethodCollection : System.Collections.CollectionBase
	{
		public MethodCollection()
		{
		}
		
		//索引属性
		public MethodItem this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get{return (MethodItem)List[index];}
		}

		/// <summary>
		/// 增加元素
		/// </summary>
		public void Add(MethodItem item)
		{
			List.Add(item);
		}
	}

	public class RefItemCollection : System.Collections.CollectionBase
	{
		public RefItemCollection()
		{
		}

		//索引属性
		public RefItem this[int index]
		{
			// As above, the cast fails if another type reached the list.
			get{return (RefItem)List[index];}
		}

		/// <summary>
		/// 增加元素
		/// </summary>
		public void Add(RefItem item)
		{
			List.Add(item);
		}
	}
}
