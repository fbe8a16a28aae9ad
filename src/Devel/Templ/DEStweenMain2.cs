/*
 * Builds one long DEStween chain over this object's transform in Start, then registers a start
 * handler, starts the tween and turns on its debug output. The chain is a single fluent
 * expression, and each Set call returns the tween for the next one, so the call order is the order
 * in which transitions, listeners, eases and timing values are attached. The result is kept in
 * tweenObject so the handler can be added to OnStartEvent before SetStart runs. On the start
 * event, OnStart destroys every child of this object's first child.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;
using landaRia.Utilities.Manager;

namespace landaRia.Devel.Templ
{
	/// <summary>
	/// Demo component that drives its own transform through a two-section DEStween sequence.
	/// </summary>
	public class DEStweenMain2 : MonoBehaviour
	{
		/// <summary>
		/// Holds the configured tween so Start can attach the handler, start it and enable debug on
		/// the same object the chain returned.
		/// </summary>
		private DEStween tweenObject;

		/// <summary>
		/// After a red dots trace with SetRepeat(-1), the chain has two sections, each opened by
		/// SetState and SetBlend with a blue trace. Each step in a section pairs a yellow dots
		/// trace with a "pos 1" listener. Two Target steps take SetProp(2.0f, 1.0f), then four
		/// Change steps use the eases BackIn, BounceOut, ElasticInOut and BounceIn. The first
		/// section targets zero and then (-1.5, 1.5, 0), then changes by 3 right, down, left and
		/// up, which sum to zero. The second section targets zero and (0, -3, 0), then changes by
		/// (-3,3), (3,3), (3,-3) and (-3,-3), which also sum to zero. SetSelect is given indices 0
		/// and 1.
		/// </summary>
		void Start()
		{
			//ヒエラルキに登録された子をTweenで操作
			this.tweenObject = DEStween.Find(transform).
				//リピートで制御
				SetRepeat(-1).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.red, 7)).

				//ステートで制御
				SetState().
				//ブレンドで制御
				SetBlend().
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.blue, 7)).
				//値を比率制御でセット
				SetProp(2.0f).

				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Target(DEStweenValue.pos, Vector3.zero, true)).
				//時間で制御
				SetTime().
				//値を秒数設定で
				SetProp(2.0f, 1.0f).

				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Target(DEStweenValue.pos, (Vector3.left + Vector3.up) * 1.5f, true)).
				//値を秒数設定で
				SetProp(2.0f, 1.0f).

				//イージングをセット
				SetEase(DESeasing.BackIn).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, Vector3.right * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.BounceOut).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, Vector3.down * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.ElasticInOut).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, Vector3.left * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.BounceIn).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, Vector3.up * 3.0f, true)).

				//ステートで制御
				SetState().
				//ブレンドで制御
				SetBlend().
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.blue, 7)).
				//値を比率制御でセット
				SetProp(2.0f).

				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Target(DEStweenValue.pos, Vector3.zero, true)).
				//時間で制御
				SetTime().
				//値を秒数設定で
				SetProp(2.0f, 1.0f).

				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Target(DEStweenValue.pos, Vector3.down * 3.0f, true)).
				//値を秒数設定で
				SetProp(2.0f, 1.0f).

				//イージングをセット
				SetEase(DESeasing.BackIn).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, (Vector3.up + Vector3.left) * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.BounceOut).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, (Vector3.up + Vector3.right) * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.ElasticInOut).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, (Vector3.down + Vector3.right) * 3.0f, true)).
				//秒数をセット
				SetProp(2.0f).

				//イージングをセット
				SetEase(DESeasing.BounceIn).
				//種類をセット
				SetTrans("dots").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("pos 1").
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Change(DEStweenValue.pos, (Vector3.down + Vector3.left) * 3.0f, true)).
				//ステートのみ特定の番号を有効
				SetSelect(new int[]{0, 1});
			// The handler is subscribed before SetStart, so it is already registered when the
			// tween is started.
			tweenObject.OnStartEvent += this.OnStart;
			//DEStweenの開始命令
			tweenObject.SetStart();
			//DEStween用デバッグの開始
			tweenObject.SetDebug(true);
		}

		/// <summary>
		/// Takes the event argument but does not read it.
		/// </summary>
		private void OnStart(DESevent eventObject)
		{
			// Needs at least one child on this transform, because Unity's GetChild(0) throws when
			// there is none.
			Transform objChild = transform.GetChild (0);
			// Walks indices from the top down, for example 2, 1, 0 for three children, so every
			// index passed to GetChild stays in range. Unity defers Destroy to the end of the
			// frame, so childCount does not shrink during the loop.
			for (int count = objChild.childCount - 1; 0 <= count; count--) {
				Destroy (objChild.GetChild (count).gameObject);
			}
		}
	}
}
