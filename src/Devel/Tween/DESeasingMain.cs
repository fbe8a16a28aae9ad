/*
 * Parents prefabType instances to this transform in a query keyed on the DESeasingType enum and
 * spreads them along x. Each instance's data stores the DESeasing method named like its cached
 * enum value. Start schedules OnInvoke. OnInvoke highlights the entries whose type is in
 * propertyList, moves them all vertically over easingDuration, and reschedules itself.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Query;

namespace landaRia.Devel.Tween
{
    public class DESeasingMain: MonoBehaviour
    {
        /// <summary>
        /// Every value maps to the DESeasing method of the same name in Start. A value added here
        /// without a matching branch leaves its method null.
        /// </summary>
        public enum DESeasingType
        {
            Linear, Reverse,
            ExpoOut, ExpoInOut, ExpoIn,
            CircOut, CircInOut, CircIn,
            QuadOut, QuadInOut, QuadIn,
            SineOut, SineInOut, SineIn,
            CubicOut, CubicInOut, CubicIn,
            QuartOut, QuartInOut, QuartIn,
            QuintOut, QuintInOut, QuintIn,
            ElasticOut, ElasticInOut, ElasticIn,
            BounceOut, BounceInOut, BounceIn,
            BackOut, BackInOut, BackIn
        }

        public GameObject prefabType;
        public DESeasingType[] propertyList;
        /// <summary>
        /// OnInvoke uses this both as the move duration and, plus 0.5 seconds, as the delay before
        /// the next pass.
        /// </summary>
        [Range(0.5f, 5)]
        public float easingDuration = 1f;
        DESquery queryObject;
    
        void Start()
        {
            queryObject = DESquery.Init<DESeasingType>()
            .Prefab(prefabType, string.Empty)
            .Parent(transform)
            .Each<Transform>((d, j, o) =>
            {
                // x starts at -4.9 with a 9.8 span, indexed by j against the last index Length() -
                // 1.
                float x = DESeasing.Linear(-4.9f, 9.8f, j, o.Query().Length()-1);
                d.position = new Vector3(x, 0, 0);

                // This cached enum value picks the easing method and is compared with propertyList
                // in OnInvoke.
                DESeasingType p = o.Cache().Object<DESeasingType>();
                DESeasingMethod method = null;

                if(p == DESeasingType.Linear) method = DESeasing.Linear;
                else if(p == DESeasingType.Reverse)
                    method = DESeasing.Reverse;
                else if (p == DESeasingType.ExpoOut)
                    method = DESeasing.ExpoOut;
                else if (p == DESeasingType.ExpoIn)
                    method = DESeasing.ExpoIn;
                else if (p == DESeasingType.ExpoInOut)
                    method = DESeasing.ExpoInOut;
                else if (p == DESeasingType.CircOut)
                    method = DESeasing.CircOut;
                else if (p == DESeasingType.CircIn)
                    method = DESeasing.CircIn;
                else if (p == DESeasingType.CircInOut)
                    method = DESeasing.CircInOut;
                else if (p == DESeasingType.QuadOut)
                    method = DESeasing.QuadOut;
                else if (p == DESeasingType.QuadIn)
                    method = DESeasing.QuadIn;
                else if (p == DESeasingType.QuadInOut)
                    method = DESeasing.QuadInOut;
                else if (p == DESeasingType.SineOut)
                    method = DESeasing.SineOut;
                else if (p == DESeasingType.SineIn)
                    method = DESeasing.SineIn;
                else if (p == DESeasingType.SineInOut)
                    method = DESeasing.SineInOut;
                else if (p == DESeasingType.CubicOut)
                    method = DESeasing.CubicOut;
                else if (p == DESeasingType.CubicIn)
                    method = DESeasing.CubicIn;
                else if (p == DESeasingType.CubicInOut)
                    method = DESeasing.CubicInOut;
                else if (p == DESeasingType.QuartOut)
                    method = DESeasing.QuartOut;
                else if (p == DESeasingType.QuartIn)
                    method = DESeasing.QuartIn;
                else if (p == DESeasingType.QuartInOut)
                    method = DESeasing.QuartInOut;
                else if (p == DESeasingType.QuintOut)
                    method = DESeasing.QuintOut;
                else if (p == DESeasingType.QuintIn)
                    method = DESeasing.QuintIn;
                else if (p == DESeasingType.QuintInOut)
                    method = DESeasing.QuintInOut;
                else if (p == DESeasingType.ElasticOut)
                    method = DESeasing.ElasticOut;
                else if (p == DESeasingType.ElasticIn)
                    method = DESeasing.ElasticIn;
                else if (p == DESeasingType.ElasticInOut)
                    method = DESeasing.ElasticInOut;
                else if (p == DESeasingType.BounceOut)
                    method = DESeasing.BounceOut;
                else if (p == DESeasingType.BounceIn)
                    method = DESeasing.BounceIn;
                else if (p == DESeasingType.BounceInOut)
                    method = DESeasing.BounceInOut;
                else if (p == DESeasingType.BackOut)
                    method = DESeasing.BackOut;
                else if (p == DESeasingType.BackIn)
                    method = DESeasing.BackIn;
                else if (p == DESeasingType.BackInOut)
                    method = DESeasing.BackInOut;
                

                // Stored so that OnInvoke can read the method back with Get<DESeasingMethod>.
                o.Data().Set<DESeasingMethod>(method);
            });

            // Invoke finds OnInvoke by its string name, so renaming that method requires changing
            // both strings.
            Invoke("OnInvoke", 0.5f);
        }

        void OnInvoke()
        {
            // The y of entry 0 sets the direction for every entry. Above 0 sends them to -3,
            // otherwise to 3. Starting at y 0, the first pass goes to 3, and the next pass goes to
            // -3 if entry 0 has arrived.
            Vector3 transTarget = queryObject.Get<Transform>(0).position;
            transTarget.y = transTarget.y > 0 ? -3f : 3f;

            queryObject
            .Join<Transform, DESeasingType>(
            propertyList,
            (d, i, o, p) =>
				{
                    // On the first propertyList match this entry is flagged true and Break ends
                    // the walk.
                    if (o.Cache().Object<DESeasingType>() == p)
                    {
                        o.Data().Set<bool>(true);
                        o.Query().Break();
                    }
                }
            )
            .Component<tk2dSprite>((d, i, o) =>
			{
                // Flagged entries become red at scale 1/1.25 = 0.8. The others become white at
                // half alpha and scale 0.5.
                d.color = o.Data().Get<bool>() ?
                    Color.red : new Color(1f, 1f, 1f, 0.5f);
                    d.scale = o.Data().Get<bool>() ?
                        Vector3.one/1.25f : Vector3.one/2f;
            })
            .Each<Transform>((d, i, o) =>
            {
                // transTarget is shared, and only its x changes for each entry, so every entry
                // keeps its own column and they all share the chosen y.
                transTarget.x = d.position.x;
                DESeasingMethod method = o.Data().Get<DESeasingMethod>();
                // GetEnumerator turns the enumerable returned by Position into the IEnumerator
                // that StartCoroutine takes.
                StartCoroutine(DESroutine.Position(method, d, transTarget, easingDuration).GetEnumerator());
            })
            ;

            // The rescheduling repeats every easingDuration + 0.5 seconds, which is 1.5 seconds at
            // the default of 1.
            Invoke("OnInvoke", easingDuration + 0.5f);
        }
    }
}
