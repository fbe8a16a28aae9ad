/*
 * Builds a DEStween chain over this object's transform in Start, starts it with debug on, and
 * clears the first child's children when the start event fires. Trace listeners in blue, green,
 * red, magenta and yellow get their own SetTime, SetProp, SetDelay, SetRepeat and SetLoop values.
 * The chain ends with a posY listener.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Devel.Templ
{
	public class DEStweenMain3 : MonoBehaviour
	{
		/// <summary>
		/// SetState(24.0f) and the first SetProp(24.0f) use the same value. The final Target sets
		/// posY to 3.84 and keeps x and z. OnStart is added to the object that SetStart returns.
		/// </summary>
		void Start()
		{
			//ヒエラルキに登録された子をTweenで操作
			DEStween.Find(transform).
				//種類をセット
				SetTrans("dots").
				//ステートを最大値を指定して制御する
				SetState(24.0f).
				//リピートで制御
				SetRepeat(-1).
				//時間で制御
				SetTime().
				//指定の設定で値を制御
				SetProp(24.0f).
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.blue, 7)).

				//時間で制御
				SetTime().
				//指定時間数を加算する
				SetDelay(6.0f).
				//指定の設定で値を制御
				SetProp(6.0f).
				//指定で設定したリピート数 実行
				SetRepeat(2)
				//操作対象リスナーをセット
				.SetListen(DEStweenListen.Trace(Color.green, 7)).

				//時間で制御
				SetTime().
				//リピートで制御
				SetRepeat(-1).
				//値を比率制御でセット
				SetProp(2.0f, 1.0f).
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.red, 7)).

				//値を比率制御でセット
				SetProp(2.0f, 1.0f).
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.magenta, 7)).

				//時間で制御
				SetTime().
				//値を秒で設定稼働
				SetProp(3.0f).
				//ループで制御
				SetLoop(0f).
				//リピートで制御 回数なし	
				SetRepeat(-1).
				//操作対象リスナーをセット
				SetListen(DEStweenListen.Trace(Color.yellow, 7)).
				//種類をセット
				SetTrans("posY").
				//yが3.84になる様にx,zを残したままに指定
				SetListen(DEStweenListen.Target(DEStweenValue.posY, +3.84f, true))
				//DEStween用デバッグの開始
				.SetDebug(true).
				//DEStweenの開始命令
				SetStart().OnStartEvent += this.OnStart;
		}

		private void OnStart(DESevent eventObject)
		{
			Transform objChild = transform.GetChild (0);
			// Removes from the highest index down, for example 2, 1, 0, so each GetChild call
			// stays in range. As with GetChild(0) above, the first child must exist.
			for (int count = objChild.childCount - 1; 0 <= count; count--) {
				Destroy (objChild.GetChild (count).gameObject);
			}
		}
	}
}
