/*
 * On Start, builds one DESquery chain over prefab instances parented to this transform. Each
 * step's callback gets the item, its index and the query.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Query;

namespace landaRia.Devel.Query
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DESqueryMain: MonoBehaviour
	{
		public GameObject prefabType;

		void Start()
		{
			DESquery queryObject = DESquery
				.Init(3)
				.Game("gameObject%")
				.Parent(transform)
				.Repeat(5)
				.Prefab(prefabType, "prefabObject%")
				.Each<Transform>((d, i, o) =>
					{
						// The index is measured against the last index, Length() - 1, with -4.5
						// and 9 as the range arguments.
						DEStransform.PositionX(d,
							DESeasing.Linear(-4.5f, 9, i, o.Query().Length() -1)
						);
					}
				)
				.Component<tk2dSprite>()
				.Each<tk2dSprite>((d, i, o) =>
					{
						// i % 5 + 1 cycles the names helper_1 to helper_5, for example i = 7 gives
						// helper_3.
						d.SetSprite(d.GetSpriteIdByName("helper_"+((i%5)+1)));
					}
				)
				.Filter(2,6,10,14)
				.Each<tk2dSprite>((d, i, o) =>
					{
						d.color = Color.yellow;
					}
				)
				.Cache()
				.Filter<Transform>((d, i, o) =>
					{
						return (i%2 == 0);
					}
				)
				.Each<Transform>((d, i, p) =>
					{
						DEStransform.PositionY(d,
							(i%2 != 0) ? 1 : -1
						);
					}
				)
			;
		}
	}
}
